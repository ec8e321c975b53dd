namespace PAC_CAN_Power_Meter_Utility_XPe
{
    /// <summary>
    /// Program languages, numbered as Form_Main_Load sets Globals.MainLanguage (2 is English).
    /// </summary>
    public enum ProgLanguage
    {
        S_CHT = 0,      // Traditional Chinese
        S_CHS = 1       // Simplified Chinese
    }

    /// <summary>
    /// State that Form_Main shares with its two dialogs.
    /// </summary>
    public static class Globals
    {
        public static byte Main_Slot = 100;                 // slot of the module, 100 until a slot is chosen
        public static byte Main_PMIDCount;                  // number of meter IDs on the module
        public static byte[] Main_PMIDArray = new byte[45]; // meter IDs, as the module holds at most 45
        public static int MainLanguage;                     // 0 Traditional Chinese, 1 Simplified Chinese, 2 English
    }
}
