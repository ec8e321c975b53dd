/*
 * Covers the live side of the main window: Reset reloading the meter rows, Start and Stop deciding
 * whether readings change, the four channel boxes for the chosen meter, the status lamps, and
 * closing the module. In I8120PM only the three energy totals grow between reads during auto
 * response, so a change in the channel text shows that reads run with auto response on.
 */
using System.Linq;
using System.Windows.Forms;
using I8120PM_DotNET;
using Xunit;

namespace PAC_CAN_Power_Meter_Utility_XPe.Tests
{
    public class ReadingsTests
    {
        // Reset reads the module's meter list again.
        [Fact]
        public void Reset_RebuildsTheListFromTheModule()
        {
            using (var ui = new Ui(0x01, 0x02))
            {
                I8120PM.I8120PM_SetPMIDs(Ui.Slot, 3, new byte[] { 0x01, 0x02, 0x03 });
                Ui.Click(ui.Main, "Btn_ResetFirmware");
                Assert.Equal(new[] { "ID = 0x01", "ID = 0x02", "ID = 0x03" }, ui.Rows());
            }
        }

        // Readings move while auto response runs, and stand still after Stop and after Reset.
        [Fact]
        public void StartAndStop_MoveAndHoldTheReadings()
        {
            using (var ui = new Ui(0x01))
            {
                Ui.Click(ui.Main, "Btn_Start");
                ui.Choose(0);
                string before = ui.Channel(1);
                Ui.Pump(700);
                // The text changes only through its kWh, kvarh and kVAh lines, because the other
                // values are fixed by meter ID and ratios.
                Assert.NotEqual(before, ui.Channel(1));

                Ui.Click(ui.Main, "Btn_Stop");
                Ui.Pump(700);
                before = ui.Channel(1);
                Ui.Pump(700);
                Assert.Equal(before, ui.Channel(1));

                Ui.Click(ui.Main, "Btn_Start");
                // I8120PM's ResetFirmware turns auto response off, so after Start and then Reset
                // the readings hold, as they do after Stop.
                Ui.Click(ui.Main, "Btn_ResetFirmware");
                Ui.Pump(700);
                before = ui.Channel(1);
                Ui.Pump(700);
                Assert.Equal(before, ui.Channel(1));
                Assert.Empty(ui.Messages);
            }
        }

        // The chosen meter's nine values fill each channel box.
        [Fact]
        public void LiveReadings_ShowTheChosenMetersValues()
        {
            using (var ui = new Ui(0x01, 0x02))
            {
                Ui.Click(ui.Main, "Btn_Start");
                ui.Choose(0);
                string[] names = { "V: ", "I: ", "kW: ", "kvar: ", "kVA: ", "PF: ", "kWh : ", "kvarh : ", "kVAh : " };
                for (int n = 1; n <= 4; n++)
                {
                    string[] lines = ui.Channel(n).Split(new[] { "\r\n" }, System.StringSplitOptions.RemoveEmptyEntries);
                    Assert.Equal(names, lines.Select(l => l.Substring(0, l.IndexOf(':') + 2)).ToArray());
                }
                float[] values = new float[36];
                ushort count = 0;
                // This read polls again while auto response is on, but only the energy totals
                // move, so values[0], the voltage, still matches the first line.
                I8120PM.I8120PM_ReadAllData_FLOAT(Ui.Slot, 0x01, ref count, values);
                string first = ui.Channel(1).Split('\r')[0];
                Assert.Equal(string.Format("V: {0:0.00000}", values[0]), first);
                // Meter 2's voltage, (110 + 2) × PT / 100, differs from meter 1's for every ratio
                // the tests set, so the first line must change.
                ui.Choose(1);
                Assert.NotEqual(first, ui.Channel(1).Split('\r')[0]);
            }
        }

        [Fact]
        public void LiveReadings_WithNoRowChosenReadNothing()
        {
            using (var ui = new Ui(0x01))
            {
                Ui.Click(ui.Main, "Btn_Start");
                Ui.Pump(700);
                // All four boxes stay empty even though Start ran, because no row was chosen.
                Assert.Equal("", ui.Channel(1) + ui.Channel(2) + ui.Channel(3) + ui.Channel(4));
            }
        }

        // The bus lamp is on, and each row shows whether its meter answers.
        [Fact]
        public void StatusLamps_ShowTheBusAndEachMeter()
        {
            using (var ui = new Ui(0x01, 0x10))
            {
                // 0x10 is not in I8120PM's meter table, so its status is 1 while 0x01 gives 0. The
                // rows are expected to show images 1 and 0. CAN status is always 0 here, so the ON
                // lamp is expected.
                Ui.Pump(700);
                Assert.True(Ui.Find<PictureBox>(ui.Main, "PBox_ON").Visible);
                Assert.False(Ui.Find<PictureBox>(ui.Main, "PBox_OFF").Visible);
                var rows = Ui.Find<ListView>(ui.Main, "ListView_AllMeter").Items;
                Assert.Equal(1, rows[0].ImageIndex);
                Assert.Equal(0, rows[1].ImageIndex);
            }
        }

        // Closing the window closes the module.
        [Fact]
        public void Close_ClosesTheModule()
        {
            byte status = 0;
            using (var ui = new Ui(0x01))
                Assert.Equal(0u, I8120PM.I8120PM_GetCANStatus(Ui.Slot, ref status));
            // Once the using block disposes ui, GetCANStatus returns nonzero (ERR_NOT_ACTIVE),
            // which shows the module was closed.
            Assert.NotEqual(0u, I8120PM.I8120PM_GetCANStatus(Ui.Slot, ref status));
        }
    }
}
