/*
 * Exercises the parameter dialog. It must show the module's firmware, library version,
 * auto-response time, baud rate and checked meter IDs, and store a new baud rate, time or ID list
 * through I8120PM. StoredTime and StoredIDs read the module back directly, so each test checks the
 * stored value and the shown messages separately. Times and baud rates are set through I8120PM at
 * the start of a test because the module state is static and earlier tests may have changed it.
 */
using System.Linq;
using System.Windows.Forms;
using I8120PM_DotNET;
using Xunit;

namespace PAC_CAN_Power_Meter_Utility_XPe.Tests
{
    public class ParameterDialogTests
    {
        const string TimeOK = "Set Auto Response Time OK! \n You need to reset the firmware to make the change enable!!";
        const string NotDecimal = "This is not a Decimal value.";

        static string Text(Form dialog, string box) { return Ui.Find<TextBox>(dialog, box).Text; }

        static uint StoredTime()
        {
            uint time = 0;
            I8120PM.I8120PM_GetAutoRespTime(Ui.Slot, ref time);
            return time;
        }

        /// <summary>
        /// 45 is the most IDs the module holds, and GetPMIDs copies its whole list into the array;
        /// Take(count) drops the unused tail.
        /// </summary>
        static byte[] StoredIDs()
        {
            byte count = 0;
            byte[] ids = new byte[45];
            I8120PM.I8120PM_GetPMIDs(Ui.Slot, ref count, ids);
            return ids.Take(count).ToArray();
        }

        // The dialog shows the module's settings.
        [Fact]
        public void Open_ShowsTheModulesSettings()
        {
            using (var ui = new Ui(0x01, 0x02))
            {
                I8120PM.I8120PM_SetAutoRespTime(Ui.Slot, 700);
                I8120PM.I8120PM_SetBaudRate(Ui.Slot, 1);
                ui.InDialog<CForm_Parameter>("Btn_Parameter", d =>
                {
                    // Version words appear as their hex digits with a point after the first:
                    // 0x0105 gives 1.05, and the library's 0x0101 gives 1.01.
                    Assert.Equal("1.05", Text(d, "TBox_FirmwareVer"));
                    Assert.Equal("1.01", Text(d, "TBox_DLLVer"));
                    Assert.Equal("700", Text(d, "TBox_AutoRespTime"));
                    // Baud code 1 is the 250K entry in the codes 0, 1, 2 = 125K, 250K, 500K.
                    Assert.Equal("250K bps", Ui.Find<ComboBox>(d, "ComboBox_BaudRate").Text);
                    var items = Ui.Find<ListView>(d, "ListView_PowerMeter").Items;
                    // There is one row per byte ID, 0x00 to 0xFF, so a row's index equals its ID.
                    // Only the module's IDs start checked.
                    Assert.Equal(256, items.Count);
                    Assert.Equal(new[] { "ID = 0x01", "ID = 0x02" }, items.Cast<ListViewItem>().Where(i => i.Checked).Select(i => i.Text));
                    Assert.Equal("( 2 Meters Selected )", Ui.Find<Label>(d, "Label_SelectedCount").Text);
                });
            }
        }

        // Set Baud Rate stores the chosen rate.
        [Fact]
        public void SetBaudRate_StoresTheChosenRate()
        {
            using (var ui = new Ui(0x01))
            {
                I8120PM.I8120PM_SetBaudRate(Ui.Slot, 2);
                ui.InDialog<CForm_Parameter>("Btn_Parameter", d =>
                {
                    var rates = Ui.Find<ComboBox>(d, "ComboBox_BaudRate");
                    // With no rate chosen, the click is expected to store and show nothing, which
                    // the single message checked below confirms.
                    rates.SelectedIndex = -1;   // as typed text leaves it
                    Ui.Click(d, "Btn_SetBaudRate");
                    rates.SelectedIndex = 0;
                    Ui.Click(d, "Btn_SetBaudRate");
                });
                // Starts at 9 so that a failed read cannot pass as the expected code 0.
                byte baud = 9;
                I8120PM.I8120PM_GetBaudRate(Ui.Slot, ref baud);
                Assert.Equal(0, baud);
                Assert.Equal(new[] { "Set BaudRate OK! \n Please reset firmware to make the changes enable!!" }, ui.Messages);
            }
        }

        // Set Time stores a decimal time.
        [Fact]
        public void SetTime_StoresTheTime()
        {
            using (var ui = new Ui(0x01))
            {
                I8120PM.I8120PM_SetAutoRespTime(Ui.Slot, 1000);
                ui.InDialog<CForm_Parameter>("Btn_Parameter", d =>
                {
                    Ui.Find<TextBox>(d, "TBox_AutoRespTime").Text = "250";
                    Ui.Click(d, "Btn_SetAutoRespTime");
                });
                Assert.Equal(250u, StoredTime());
                Assert.Equal(new[] { TimeOK }, ui.Messages);
            }
        }

        [Fact]
        public void SetTime_RefusesNonDecimalTextAndRaisesATimeBelow100()
        {
            using (var ui = new Ui(0x01))
            {
                I8120PM.I8120PM_SetAutoRespTime(Ui.Slot, 1000);
                ui.InDialog<CForm_Parameter>("Btn_Parameter", d =>
                {
                    var box = Ui.Find<TextBox>(d, "TBox_AutoRespTime");
                    // Empty and non-numeric text both give the not-decimal message and leave 1000
                    // stored.
                    foreach (string text in new[] { "", "abc" })
                    {
                        box.Text = text;
                        Ui.Click(d, "Btn_SetAutoRespTime");
                    }
                    Assert.Equal(1000u, StoredTime());
                    // 50 is below the 100 ms minimum. The dialog is expected to put 100 in the
                    // box, say so, and then store 100 with the usual OK message.
                    box.Text = "50";
                    Ui.Click(d, "Btn_SetAutoRespTime");
                    Assert.Equal("100", box.Text);
                });
                Assert.Equal(100u, StoredTime());
                Assert.Equal(new[] { NotDecimal, NotDecimal,
                    "The minimal response time is 100ms. The response time have been changed to 100ms!!", TimeOK }, ui.Messages);
            }
        }

        // Set Power Meter stores the checked IDs, ascending.
        [Fact]
        public void SetPowerMeter_StoresTheCheckedIDs()
        {
            using (var ui = new Ui(0x02, 0x01))
            {
                ui.InDialog<CForm_Parameter>("Btn_Parameter", d =>
                {
                    // Row 3 is ID 0x03, so three rows are now checked, counting the two already
                    // set.
                    Ui.Find<ListView>(d, "ListView_PowerMeter").Items[3].Checked = true;
                    Assert.Equal("( 3 Meters Selected )", Ui.Find<Label>(d, "Label_SelectedCount").Text);
                    Ui.Click(d, "Btn_SetPMIDs");
                });
                // The IDs are stored in ascending order, though the module list started as 0x02,
                // 0x01.
                Assert.Equal(new byte[] { 0x01, 0x02, 0x03 }, StoredIDs());
                // Opened again before Reset, while the main window still lists two rows.
                ui.InDialog<CForm_Parameter>("Btn_Parameter", d =>
                {
                    // The reopened dialog shows three checked IDs, which come from the module,
                    // while the main window rows still show two until the Reset below.
                    Ui.Pump(700);
                    Assert.Equal("( 3 Meters Selected )", Ui.Find<Label>(d, "Label_SelectedCount").Text);
                });
                Assert.Equal(new[] { "ID = 0x02", "ID = 0x01" }, ui.Rows());
                Ui.Click(ui.Main, "Btn_ResetFirmware");
                // Reset rebuilds the rows in the module's stored, ascending order.
                Assert.Equal(new[] { "ID = 0x01", "ID = 0x02", "ID = 0x03" }, ui.Rows());
            }
        }

        [Fact]
        public void SetPowerMeter_RefusesMoreThan45()
        {
            using (var ui = new Ui(0x01, 0x02))
            {
                ui.InDialog<CForm_Parameter>("Btn_Parameter", d =>
                {
                    var items = Ui.Find<ListView>(d, "ListView_PowerMeter").Items;
                    // IDs 0 to 45 are 46 rows and include the already checked 0x01 and 0x02, so
                    // the total is one more than the 45 the module holds.
                    for (int id = 0; id < 46; id++)
                        items[id].Checked = true;
                    Ui.Click(d, "Btn_SetPMIDs");
                });
                // The refused list leaves the module's IDs as they were.
                Assert.Equal(new byte[] { 0x01, 0x02 }, StoredIDs());
                Assert.Equal(new[] { "You have selected more than 45 power meters. Please check again!!" }, ui.Messages);
            }
        }
    }
}
