/*
 * Drives the advanced-parameter dialog against the I8120PM functions and checks its ratio read and
 * write, firmware read and meter-ID change buttons. The helpers at the top call I8120PM directly
 * to set or check meter state around each dialog session. The expected Messages lists fix both the
 * wording and the order of every text shown. Because the module state is static and shared, tests
 * that change a meter either set its ratios first or move it back in a finally block.
 */
using System.Linq;
using System.Windows.Forms;
using I8120PM_DotNET;
using Xunit;

namespace PAC_CAN_Power_Meter_Utility_XPe.Tests
{
    public class AdvancedDialogTests
    {
        const string WriteAsk = "This will change the Meter , PT and CT ratio of the Power Meter to the new values.  \nDo you really do it?";
        const string ChangeAsk = "This will change the software ID of the Power Meter to new ID value.  \nDo you really do it?";

        /// <summary>
        /// Return codes are ignored; the point is that a test starts from known ratios even when an
        /// earlier test changed the shared meter.
        /// </summary>
        static void SetRatios(byte id, ushort meter, ushort pt, ushort ct)
        {
            ulong status = 0;
            I8120PM.I8120PM_SetRatioCMD(Ui.Slot, id, meter, pt, ct);
            I8120PM.I8120PM_SetRatioResp(Ui.Slot, id, ref status);
        }

        /// <summary>
        /// GetRatioCMD must come first because it leaves the reply that GetRatioValue removes.
        /// Without it the value call returns ERR_NO_METER and the array stays all zeros.
        /// </summary>
        static ushort[] Ratios(byte id)
        {
            ushort meter = 0, pt = 0, ct = 0;
            I8120PM.I8120PM_GetRatioCMD(Ui.Slot, id);
            I8120PM.I8120PM_GetRatioValue(Ui.Slot, id, ref meter, ref pt, ref ct);
            return new[] { meter, pt, ct };
        }

        static void Type(Form d, string meter, string pt, string ct)
        {
            Ui.Find<TextBox>(d, "TxtBox_MeterRatio").Text = meter;
            Ui.Find<TextBox>(d, "TxtBox_PTRatio").Text = pt;
            Ui.Find<TextBox>(d, "TxtBox_CTRatio").Text = ct;
        }

        /// <summary>
        /// Status starts at 9 so that a failed call, which leaves it unchanged, does not count as
        /// an answer. I8120PM sets 0 only for an ID in its meter table.
        /// </summary>
        static bool Answers(byte id)
        {
            byte status = 9;
            I8120PM.I8120PM_GetPowerMeterStatus(Ui.Slot, id, ref status);
            return status == 0;
        }

        /// <summary>
        /// Selects tab 1 before setting the two ID lists. The IDs are passed as list indexes,
        /// relying on index n meaning ID n, which matches index 0 showing 0x00 in
        /// Open_ListsTheKnownMeters.
        /// </summary>
        static void ChangeID(Form d, int oldId, int newId)
        {
            Ui.Find<TabControl>(d, "tabControl1").SelectedIndex = 1;
            Ui.Find<ComboBox>(d, "ComboBox_OldPowerMeterID").SelectedIndex = oldId;
            Ui.Find<ComboBox>(d, "ComboBox_NewPowerMeterID").SelectedIndex = newId;
            Ui.Click(d, "Button_ChangePowerMeterID");
        }

        // The dialog opens with the known meters and the ID lists at 0x00.
        [Fact]
        public void Open_ListsTheKnownMeters()
        {
            using (var ui = new Ui(0x01, 0x02))
                ui.InDialog<CForm_AdvancedParameter>("Button_AdvancedParameter", d =>
                {
                    var meters = Ui.Find<ComboBox>(d, "ComboBox_PowerMeterID");
                    Assert.Equal(new[] { "ID = 0x01", "ID = 0x02" }, meters.Items.Cast<string>());
                    Assert.Equal(0, meters.SelectedIndex);
                    Assert.Equal("Old ID = 0x00", Ui.Find<ComboBox>(d, "ComboBox_OldPowerMeterID").Text);
                    Assert.Equal("New ID = 0x00", Ui.Find<ComboBox>(d, "ComboBox_NewPowerMeterID").Text);
                });
        }

        // Read From Power Meter shows the chosen meter's ratios.
        [Fact]
        public void ReadRatios_ShowsTheChosenMetersRatios()
        {
            using (var ui = new Ui(0x01, 0x02))
            {
                // These values differ from meter 2's table defaults (1, 200, 10), so the text
                // boxes can only match if the dialog read them from the meter.
                SetRatios(0x02, 3, 250, 40);
                ui.InDialog<CForm_AdvancedParameter>("Button_AdvancedParameter", d =>
                {
                    Ui.Find<ComboBox>(d, "ComboBox_PowerMeterID").SelectedIndex = 1;
                    Ui.Click(d, "Button_GetMeterRatio");
                    Assert.Equal(new[] { "3", "250", "40" },
                        new[] { "TxtBox_MeterRatio", "TxtBox_PTRatio", "TxtBox_CTRatio" }.Select(b => Ui.Find<TextBox>(d, b).Text));
                });
                Assert.Empty(ui.Messages);
            }
        }

        // Write to Power Meter writes the three ratios, and the readings follow them.
        [Fact]
        public void WriteRatios_WritesAndTheReadingsFollow()
        {
            using (var ui = new Ui(0x01))
            {
                // With PT ratio 100, meter 1's channel-1 voltage is (110 + 1 + 0) × 100 / 100 =
                // 111, which the first StartsWith relies on.
                SetRatios(0x01, 1, 100, 5);
                Ui.Click(ui.Main, "Btn_Start");
                ui.Choose(0);
                Assert.StartsWith("V: 111.00000", ui.Channel(1));
                // One Yes answers the write confirmation; the read that follows asks nothing.
                ui.Answers.Enqueue(DialogResult.Yes);
                ui.InDialog<CForm_AdvancedParameter>("Button_AdvancedParameter", d =>
                {
                    Type(d, "2", "150", "5");
                    Ui.Click(d, "Button_SetMeterRatio");
                    // Clearing the boxes before the read proves that the 150 comes back from the
                    // meter rather than staying as typed text.
                    Type(d, "", "", "");
                    Ui.Click(d, "Button_GetMeterRatio");
                    Assert.Equal("150", Ui.Find<TextBox>(d, "TxtBox_PTRatio").Text);
                });
                Assert.Equal(new ushort[] { 2, 150, 5 }, Ratios(0x01));
                Assert.Equal(new[] { WriteAsk, "The Meter, PT and CT ratio have been changed successfully!" }, ui.Messages);
                Ui.Pump(700);
                // The voltage follows the new PT ratio, 111 × 150 / 100 = 166.5. The meter ratio
                // of 2 does not enter I8120PM's voltage formula.
                Assert.StartsWith("V: 166.50000", ui.Channel(1));
            }
        }

        [Fact]
        public void WriteRatios_RefusesNoNotANumberNegativeAndAbove65535()
        {
            using (var ui = new Ui(0x01))
            {
                SetRatios(0x01, 1, 100, 5);
                // Answers pair with prompts in order: No declines the first write, and after that
                // each Yes confirms a write and each OK closes the error it leads to.
                foreach (var answer in new[] { DialogResult.No, DialogResult.Yes, DialogResult.OK, DialogResult.Yes, DialogResult.OK, DialogResult.Yes })
                    ui.Answers.Enqueue(answer);
                ui.InDialog<CForm_AdvancedParameter>("Button_AdvancedParameter", d =>
                {
                    Type(d, "2", "150", "5");
                    Ui.Click(d, "Button_SetMeterRatio");
                    Type(d, "2", "abc", "5");
                    Ui.Click(d, "Button_SetMeterRatio");
                    Type(d, "2", "150", "-1");
                    Ui.Click(d, "Button_SetMeterRatio");
                    // 70000 is above 65535, and the expected text reports it as not a correct
                    // number rather than as out of range.
                    Type(d, "2", "70000", "5");
                    Ui.Click(d, "Button_SetMeterRatio");
                });
                // Every write was either declined or stopped by the checks, so meter 1 keeps 1,
                // 100, 5.
                Assert.Equal(new ushort[] { 1, 100, 5 }, Ratios(0x01));
                Assert.Equal(new[] { WriteAsk, WriteAsk, "The PT Ratio ( abc ) is not a correct number. \r\n Please check again!!",
                    WriteAsk, "The CT Ratio ( -1 ) is not a postive number. \r\n Please check again!!",
                    WriteAsk, "The PT Ratio ( 70000 ) is not a correct number. \r\n Please check again!!" }, ui.Messages);
            }
        }

        [Fact]
        public void ReadWriteAndFirmware_WithNoKnownMeterDoNothing()
        {
            using (var ui = new Ui(0x01))
            {
                // An empty module list followed by Reset leaves no meter rows, as
                // Reset_RebuildsTheListFromTheModule shows, so the dialog has no meter to use.
                I8120PM.I8120PM_SetPMIDs(Ui.Slot, 0, new byte[45]);
                Ui.Click(ui.Main, "Btn_ResetFirmware");
                ui.InDialog<CForm_AdvancedParameter>("Button_AdvancedParameter", d =>
                {
                    foreach (string button in new[] { "Button_GetMeterRatio", "Button_SetMeterRatio", "Button_ReadPowerMeterFirmware" })
                        Ui.Click(d, button);
                    Assert.Equal("Firmware Ver : No Information", Ui.Find<Label>(d, "Label_PMFirmwareVersion").Text);
                });
                // The three clicks are expected to show no message at all, and the firmware label
                // keeps its no-information text.
                Assert.Empty(ui.Messages);
            }
        }

        // Read Firmware Version shows the chosen meter's firmware.
        [Fact]
        public void ReadFirmware_ShowsTheMetersVersion()
        {
            using (var ui = new Ui(0x02))
                ui.InDialog<CForm_AdvancedParameter>("Button_AdvancedParameter", d =>
                {
                    Ui.Click(d, "Button_ReadPowerMeterFirmware");
                    // Meter 2's firmware is 0x0102 in I8120PM's table, and the label is expected
                    // to show those four hex digits followed by .0.
                    Assert.Equal("Firmware Ver : 0102.0", Ui.Find<Label>(d, "Label_PMFirmwareVersion").Text);
                });
        }

        // Change to New ID moves the meter at the old ID to the new one.
        [Fact]
        public void ChangeID_MovesTheMeter()
        {
            using (var ui = new Ui(0x01))
            {
                ui.Answers.Enqueue(DialogResult.Yes);
                // The finally moves the meter back from 0x05 to 0x03 even when an assertion fails.
                // The meter table is static, and ChangeID_RefusesNoAnOldIDWithNoMeterAndTypedText
                // expects a meter at 0x03.
                try
                {
                    ui.InDialog<CForm_AdvancedParameter>("Button_AdvancedParameter", d => ChangeID(d, 0x03, 0x05));
                    Assert.Equal(new[] { ChangeAsk, "The ID have been changed successfully!" }, ui.Messages);
                    Assert.True(Answers(0x05));
                    Assert.False(Answers(0x03));
                }
                finally
                {
                    ulong status = 0;
                    I8120PM.I8120PM_SetNewPMIDCMD(Ui.Slot, 0x05, 0x03);
                    I8120PM.I8120PM_SetNewPMIDResp(Ui.Slot, 0x03, ref status);
                }
            }
        }

        [Fact]
        public void ChangeID_RefusesNoAnOldIDWithNoMeterAndTypedText()
        {
            using (var ui = new Ui(0x01))
            {
                // No declines the first change and Yes confirms the second. The third change, with
                // the new-ID list cleared, is expected to show no prompt.
                ui.Answers.Enqueue(DialogResult.No);
                ui.Answers.Enqueue(DialogResult.Yes);
                ui.InDialog<CForm_AdvancedParameter>("Button_AdvancedParameter", d =>
                {
                    ChangeID(d, 0x03, 0x05);
                    // 0x20 has no meter, so SetNewPMIDCMD stores no reply and SetNewPMIDResp
                    // returns ERR_NO_METER, which is the 3 in the expected error text.
                    ChangeID(d, 0x20, 0x06);
                    ChangeID(d, 0x03, -1);   // -1 as typed text leaves it
                });
                Assert.True(Answers(0x03));
                // Neither 0x05 nor 0xFF gained the meter, and 0x03 still answers.
                Assert.False(Answers(0x05) || Answers(0xFF));
                Assert.Equal(new[] { ChangeAsk, ChangeAsk,
                    "Changing the Power Meter Response from old ID(0x20) to new ID(0x06) Error : 3" }, ui.Messages);
            }
        }
    }
}
