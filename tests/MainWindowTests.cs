/*
 * Checks the main window on its own. It covers the title and the language taken from the thread's
 * culture, the slot list, the meter rows built from the module's ID list, and the refusal every
 * other button gives before the module is active. Each test compares the full Messages list, so an
 * extra or missing text fails it.
 */
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace PAC_CAN_Power_Meter_Utility_XPe.Tests
{
    public class MainWindowTests
    {
        const string NotActive = "I-8120W does not activate!!\nPlease activate I-8120W first!!";

        // The window opens, in the language of the current culture.
        [Theory]
        [InlineData("zh-TW", "I-8120W 尚未啟用!!\n請先啟用 I-8120W!!")]
        [InlineData("zh-CN", "I-8120W 尚未启用!!\n请先启用 I-8120W!!")]
        [InlineData("en-US", NotActive)]
        public void Start_OpensTheWindowInTheCulturesLanguage(string culture, string message)
        {
            // Both cultures are saved here and restored in finally, so the language set for this
            // case does not carry into later tests on the same thread.
            CultureInfo savedUI = Thread.CurrentThread.CurrentUICulture, savedRegional = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture = new CultureInfo(culture);
            try
            {
                using (var ui = new Ui())
                {
                    Assert.Equal("CAN Power Meter XPe v1.2", ui.Main.Text);
                    Assert.True(ui.Main.Visible);
                    Ui.Click(ui.Main, "Btn_Start");
                    // Start before Active is expected to refuse, giving exactly one message in the
                    // language under test.
                    Assert.Equal(new[] { message }, ui.Messages);
                }
            }
            finally
            {
                Thread.CurrentThread.CurrentUICulture = savedUI;
                Thread.CurrentThread.CurrentCulture = savedRegional;
            }
        }

        // The slot list picks slot 1 to 8.
        [Fact]
        public void Slot_ListSetsTheSlot()
        {
            using (var ui = new Ui())
            {
                // Globals.Main_Slot starts at 100, so 1 here shows that a slot was set at startup.
                // List index 7 gives slot 8, the index plus one.
                Assert.Equal(1, Globals.Main_Slot);
                Ui.Find<ComboBox>(ui.Main, "ComboBox_Slot").SelectedIndex = 7;
                Assert.Equal(8, Globals.Main_Slot);
            }
        }

        // Active lists the module's meters in module order.
        [Fact]
        public void Active_ListsTheModulesMeters()
        {
            using (var ui = new Ui(0x02, 0x01))
            {
                // The rows keep the module's order 0x02, 0x01 and are not sorted.
                Assert.Equal(new[] { "ID = 0x02", "ID = 0x01" }, ui.Rows());
                Assert.Empty(ui.Messages);
            }
        }

        [Fact]
        public void Active_OnAnEmptySlotShowsThePMIDsErrorAndStaysInactive()
        {
            using (var ui = new Ui())
            {
                // Index 1 is slot 2, where I8120PM has no module. The ID read fails with
                // ERR_NO_MODULE, the (1) in the expected text, and Start then refuses as inactive.
                Ui.Find<ComboBox>(ui.Main, "ComboBox_Slot").SelectedIndex = 1;
                Ui.Click(ui.Main, "Btn_Active");
                Ui.Click(ui.Main, "Btn_Start");
                Assert.Equal(new[] { "When getting PMIDs,an error happened!(1)!", NotActive }, ui.Messages);
                Assert.Empty(ui.Rows());
            }
        }

        // Before a successful Active every other button refuses.
        [Fact]
        public void Buttons_BeforeActiveRefuse()
        {
            using (var ui = new Ui())
            {
                foreach (string button in new[] { "Btn_ResetFirmware", "Btn_Start", "Btn_Stop", "Btn_Parameter", "Button_AdvancedParameter" })
                    Ui.Click(ui.Main, button);
                // Five buttons give five identical refusals, and no meter rows appear.
                Assert.Equal(new[] { NotActive, NotActive, NotActive, NotActive, NotActive }, ui.Messages);
                Assert.Empty(ui.Rows());
            }
        }
    }
}
