/*
 * Drives an I-8120 power-meter module through the I8120PM library: the user picks a slot,
 * activates the module, sees the IDs of the meters it found, and, after clicking a meter, watches
 * its four channels refresh every 500 ms. State is shared through Globals (Main_Slot,
 * Main_PMIDCount, Main_PMIDArray, MainLanguage) and the IsActive flag, and every module call
 * stores its result in the single Ret field. The constructor fixes the first slot, Active fills
 * the meter list and starts both timers, and every other button refuses to act until IsActive is
 * 1. Choosing another slot or closing the window closes an active module, and the parameter
 * buttons open their dialogs modally.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;
using System.Globalization;
using I8120PM_DotNET;

#endregion

namespace PAC_CAN_Power_Meter_Utility_XPe
{
    public partial class Form_Main : Form
    {
        /***********************************************************************
         ** 
         ** Variables
         **
         ***********************************************************************/
        #region Variables

        uint Ret;				// Return value of I8120PM_DotNET.dll function	 
        /// <summary>
        /// Shared text buffer, written both by the meter-list builders and by the power-value
        /// timer; each writer formats into it and uses it at once.
        /// </summary>
        string Str;			    // string buffer
        /// <summary>
        /// Set to 1 only after activation and a successful PMID query, and back to 0 when a slot
        /// change closes the module; the button guards, the slot handler and FormClosed all test
        /// it.
        /// </summary>
        int IsActive;           // 0: module did not activate, 1: module has activated
        /// <summary>
        /// PMIDs are stored as bytes for the read call, so any value above 0xFF, such as this start
        /// value, tells timer_PowerValue_Tick that no meter has been clicked yet.
        /// </summary>
        uint Selected_PMID = 0xFFFF;    // 0xFFFF : meter did not select

        // for parameter and advanced parameter dialog access
        CForm_Parameter Form_Parameter;
        /// <summary>
        /// Each field holds a dialog only from its creation until it is disposed after ShowDialog
        /// returns.
        /// </summary>
        CForm_AdvancedParameter Form_AdvancedParameter;

        #endregion

        /***********************************************************************
         ** 
         ** Constructor
         **
         ***********************************************************************/
        #region Constructor

        public Form_Main()
        {
            InitializeComponent();
            // Setting SelectedIndex here raises SelectedValueChanged, whose handler sets
            // Globals.Main_Slot to 1; IsActive is still 0, so no module is closed.
            ComboBox_Slot.SelectedIndex = 0;                            // select first slot
        }
		#endregion

        /***********************************************************************
         ** 
         ** Form event loading
         **
         ***********************************************************************/
        #region Form event loading

        private void Form_Main_Load(object sender, EventArgs e)
        {
            // determine UIculture by current language
            string strUICulture = CultureInfo.CurrentUICulture.Name;
            // The UI language name and the formatting culture's LCID are checked separately, so
            // either one set to Chinese picks the Chinese texts.
            int iLCID = CultureInfo.CurrentCulture.LCID;

            // Traditional Chinese
            if (strUICulture == "zh-TW" || iLCID == 0x0404)		// zh-TW
            { Globals.MainLanguage = (int)ProgLanguage.S_CHT; }

            // Simplified Chinese
            else if (strUICulture == "zh-CN" || iLCID == 0x0804)    // zh-CN
            { Globals.MainLanguage = (int)ProgLanguage.S_CHS; }

            // English
            else											    // en-US
            { Globals.MainLanguage = 2; }
        }
		#endregion

        /***********************************************************************
         ** **********************************************************************
         **
         ** Interface button event loading
         **
         ** **********************************************************************
         ***********************************************************************/
        #region Buttons event loading

        /***********************************************************************
         ** 
         ** Button "Btn_Active"
         **
         ***********************************************************************/
        #region Button - Btn_Active

        private void Btn_Active_Click(object sender, EventArgs e)
        {
            // Activates the module in Globals.Main_Slot, then blocks the UI thread for one second
            // before the PMID query, so the window does not repaint or respond during that second.
            I8120PM.I8120PM_ActiveModule(Globals.Main_Slot); // active the module, you should execute this function first
            Thread.Sleep(1000);

            // get PMID list
            Ret = I8120PM.I8120PM_GetPMIDs(Globals.Main_Slot, ref Globals.Main_PMIDCount, Globals.Main_PMIDArray);

            // GetPMIDs fills Main_PMIDCount by reference and the array with the meter IDs; a
            // nonzero Ret is shown with its code in the current language, and the early return
            // leaves IsActive at 0 and both timers off.
            if (Ret != 0)
            {
                if (Globals.MainLanguage == (int)ProgLanguage.S_CHT)	// Chinese Traditional
                {
                    MessageBox.Show("取得電錶管理列表發生錯誤!(" + Convert.ToString(Ret) + ")!");
                }
                else if (Globals.MainLanguage == (int)ProgLanguage.S_CHS)	// Chinese Simplified
                {
                    MessageBox.Show("取得电表管理列表发生错误!(" + Convert.ToString(Ret) + ")!");
                }
                else						    // English
                {
                    MessageBox.Show("When getting PMIDs,an error happened!(" + Convert.ToString(Ret) + ")!");
                }

                return;
            }

            // The list is rebuilt in array order, so item j always shows Main_PMIDArray[j]; the
            // selection handler and the status timer rely on that match. An ID of 0x1A is shown as
            // "ID = 0x1A", and 5 as "ID = 0x05".
            ListView_AllMeter.Items.Clear();
            for (uint j = 0; j < Globals.Main_PMIDCount; j++)
            {
                // List PMID in ListView
                Str = string.Format("ID = 0x{0:X2}", Globals.Main_PMIDArray[j]);
                ListViewItem ListItem_One = new ListViewItem(Str);
                // Index 0 is the Light_OFF image; timer_Status_Tick switches an item to index 1
                // once that meter reports status 0.
                ListItem_One.ImageIndex = 0;
                ListView_AllMeter.Items.Add(ListItem_One);
            }

            // Set only on this success path, which unlocks the Reset, Start, Stop and parameter
            // buttons.
            IsActive = 1;

            // real time display timer
            timer_Status.Enabled = true;
            // Both timers run from here on, but the power timer returns at once until a meter is
            // clicked in the list.
            timer_PowerValue.Enabled = true;
        }
		#endregion

        /***********************************************************************
         ** 
         ** Button "Btn_ResetFirmware"
         **
         ***********************************************************************/
        #region Button - Btn_ResetFirmware

        private void Btn_ResetFirmware_Click(object sender, EventArgs e)
        {
            // The same guard opens every module button: with no active module it shows a message
            // in the current language and makes no library call.
            if (IsActive != 1)
            {
                if (Globals.MainLanguage == (int)ProgLanguage.S_CHT)	// Chinese Traditional
                {
                    MessageBox.Show("I-8120W 尚未啟用!!\n請先啟用 I-8120W!!");
                }
                else if (Globals.MainLanguage == (int)ProgLanguage.S_CHS)	// Chinese Simplified
                {
                    MessageBox.Show("I-8120W 尚未启用!!\n请先启用 I-8120W!!");
                }
                else						    // English
                {
                    MessageBox.Show("I-8120W does not activate!!\nPlease activate I-8120W first!!");
                }

                return;
            }

            // The status timer is stopped during the reset and turned back on in both the failure
            // and the success branch, so polling resumes either way.
            timer_Status.Enabled = false;

            // Resets the firmware of the module in the current slot and, as with activation, waits
            // one second on the UI thread before asking for the meter list again.
            I8120PM.I8120PM_ResetFirmware(Globals.Main_Slot); // reset the module firmware
            Thread.Sleep(1000);

            // list PMID
            Ret = I8120PM.I8120PM_GetPMIDs(Globals.Main_Slot, ref Globals.Main_PMIDCount, Globals.Main_PMIDArray);

            if (Ret != 0)
            {
                if (Globals.MainLanguage == (int)ProgLanguage.S_CHT)	// Chinese Traditional
                {
                    MessageBox.Show("取得電錶管理列表發生錯誤!(" + Convert.ToString(Ret) + ")!");
                }
                else if (Globals.MainLanguage == (int)ProgLanguage.S_CHS)	// Chinese Simplified
                {
                    MessageBox.Show("取得电表管理列表发生错误!(" + Convert.ToString(Ret) + ")!");
                }
                else						    // English
                {
                    MessageBox.Show("When getting PMIDs,an error happened!(" + Convert.ToString(Ret) + ")!");
                }

                timer_Status.Enabled = true;
                return;
            }

            // Clearing the items drops any list selection, but Selected_PMID keeps the ID clicked
            // earlier, so readings continue for that meter if it is still present.
            ListView_AllMeter.Items.Clear();
            for (uint j = 0; j < Globals.Main_PMIDCount; j++)
            {
                // List PMID in ListView
                Str = string.Format("ID = 0x{0:X2}", Globals.Main_PMIDArray[j]);
                ListViewItem ListItem_One = new ListViewItem(Str);
                ListItem_One.ImageIndex = 0;
                ListView_AllMeter.Items.Add(ListItem_One);
            }

            timer_Status.Enabled = true;
            // Enabling restarts the power timer whether or not it was running.
            timer_PowerValue.Enabled = true;
        }
		#endregion

        /***********************************************************************
         ** 
         ** Button "Btn_Start"
         **
         ***********************************************************************/
        #region Button - Btn_Start

        private void Btn_Start_Click(object sender, EventArgs e)
        {
            if (IsActive != 1)
            {
                if (Globals.MainLanguage == (int)ProgLanguage.S_CHT)	// Chinese Traditional
                {
                    MessageBox.Show("I-8120W 尚未啟用!!\n請先啟用 I-8120W!!");
                }
                else if (Globals.MainLanguage == (int)ProgLanguage.S_CHS)	// Chinese Simplified
                {
                    MessageBox.Show("I-8120W 尚未启用!!\n请先启用 I-8120W!!");
                }
                else						    // English
                {
                    MessageBox.Show("I-8120W does not activate!!\nPlease activate I-8120W first!!");
                }
                return;
            }

            // Only the slot number is passed; the call's return value is not read.
            I8120PM.I8120PM_StartAutoResp(Globals.Main_Slot);
        }
		#endregion

        /***********************************************************************
         ** 
         ** Button "Btn_Stop"
         **
         ***********************************************************************/
        #region Button - Btn_Stop

        private void Btn_Stop_Click(object sender, EventArgs e)
        {
            if (IsActive != 1)
            {
                if (Globals.MainLanguage == (int)ProgLanguage.S_CHT)	// Chinese Traditional
                {
                    MessageBox.Show("I-8120W 尚未啟用!!\n請先啟用 I-8120W!!");
                }
                else if (Globals.MainLanguage == (int)ProgLanguage.S_CHS)	// Chinese Simplified
                {
                    MessageBox.Show("I-8120W 尚未启用!!\n请先启用 I-8120W!!");
                }
                else						    // English
                {
                    MessageBox.Show("I-8120W does not activate!!\nPlease activate I-8120W first!!");
                }
                return;
            }

            // Paired with Btn_Start; it needs the same active module and likewise ignores the
            // returned value.
            I8120PM.I8120PM_StopAutoResp(Globals.Main_Slot);
        }
		#endregion

        /***********************************************************************
         ** 
         ** Button "Btn_Parameter"
         **
         ***********************************************************************/
        #region Button - Btn_Parameter

        private void Btn_Parameter_Click(object sender, EventArgs e)
        {
            // Same activation guard; the dialog is never created for an inactive module.
            if (IsActive != 1)
            {
                if (Globals.MainLanguage == (int)ProgLanguage.S_CHT)	// Chinese Traditional
                {
                    MessageBox.Show("I-8120W 尚未啟用!!\n請先啟用 I-8120W!!");
                }
                else if (Globals.MainLanguage == (int)ProgLanguage.S_CHS)	// Chinese Simplified
                {
                    MessageBox.Show("I-8120W 尚未启用!!\n请先启用 I-8120W!!");
                }
                else						    // English
                {
                    MessageBox.Show("I-8120W does not activate!!\nPlease activate I-8120W first!!");
                }
                return;
            }

            Form_Parameter = new CForm_Parameter();        // create dialog CForm_Parameter
            // Half the size difference on each axis; a 640-pixel-wide main form and a 400-pixel
            // dialog give x1 = 120, and a dialog larger than the form gives a negative offset.
            int x1 = (this.Size.Width - Form_Parameter.Size.Width) / 2;
            int y1 = (this.Size.Height - Form_Parameter.Size.Height) / 2;
            Form_Parameter.Location = new System.Drawing.Point(x1, y1);		// place dialog CForm_Parameter on center of form Main
            // ShowDialog is modal, but the timers' handlers keep running while the dialog is open.
            Form_Parameter.ShowDialog();                    // open dialog CForm_Parameter
            // Disposing after ShowDialog returns frees the dialog's handles; the field still
            // refers to the disposed form until the next click creates a new one.
            Form_Parameter.Dispose();                       // a closed modal dialog is only hidden
        }
		#endregion

        /***********************************************************************
         ** 
         ** Button "Btn_AdvancedParameter"
         **
         ***********************************************************************/
        #region Button - Button_AdvancedParameter

        private void Button_AdvancedParameter_Click(object sender, EventArgs e)
        {
            if (IsActive != 1)
            {
                if (Globals.MainLanguage == (int)ProgLanguage.S_CHT)	// Chinese Traditional
                {
                    MessageBox.Show("I-8120W 尚未啟用!!\n請先啟用 I-8120W!!");
                }
                else if (Globals.MainLanguage == (int)ProgLanguage.S_CHS)	// Chinese Simplified
                {
                    MessageBox.Show("I-8120W 尚未启用!!\n请先启用 I-8120W!!");
                }
                else						    // English
                {
                    MessageBox.Show("I-8120W does not activate!!\nPlease activate I-8120W first!!");
                }
                return;
            }

            // Built, placed and disposed the same way as the Parameter dialog, after the same
            // activation guard.
            Form_AdvancedParameter = new CForm_AdvancedParameter();    // create dialog CForm_AdvancedParameter
            int x1 = (this.Size.Width - Form_AdvancedParameter.Size.Width) / 2;
            int y1 = (this.Size.Height - Form_AdvancedParameter.Size.Height) / 2;
            Form_AdvancedParameter.Location = new System.Drawing.Point(x1, y1);		// place dialog CForm_AdvancedParameter on center of form Main
            Form_AdvancedParameter.ShowDialog();                    // open dialog CForm_AdvancedParameter
            // The dialog is disposed once ShowDialog returns, whichever way it was closed.
            Form_AdvancedParameter.Dispose();                       // a closed modal dialog is only hidden
        }
        #endregion
		#endregion

        /***********************************************************************
         ** 
         ** Combo box
         **
         ***********************************************************************/
        #region Combo Box

        private void ComboBox_Slot_SelectedValueChanged(object sender, EventArgs e)
        {
            // A module activated in the slot chosen before is closed, so nothing talks to the new
            // slot as if it were active until Active is pressed for it.
            if (IsActive == 1)
            {
                I8120PM.I8120PM_CloseModule(Globals.Main_Slot);
                IsActive = 0;
            }
            // Slots are numbered from 1, so index 0 selects slot 1 and index 7 selects slot 8.
            Globals.Main_Slot = Convert.ToByte(ComboBox_Slot.SelectedIndex + 1);
        }
		#endregion

        /***********************************************************************
         ** 
         ** List View
         **
         ***********************************************************************/
        #region List View

        private void ListView_AllMeter_SelectedIndexChanged(object sender, EventArgs e)
        {
            int SelectedItemID;
            try
            {
                // When the selection is cleared the event still fires with no selected indices,
                // and reading index 0 then throws; the catch returns and keeps the last chosen
                // Selected_PMID.
                SelectedItemID = ListView_AllMeter.SelectedIndices[0];	// return selected item index
            }
            catch (Exception)
            {
                return;
            }

            // The bounds check keeps the index inside the part of Main_PMIDArray filled by the
            // last PMID query.
            if ((SelectedItemID < Globals.Main_PMIDCount) && (SelectedItemID >= 0))
            {
                // The meter's ID, not its list index, is kept, so the power timer keeps reading
                // the same meter after the list is rebuilt.
                Selected_PMID = Globals.Main_PMIDArray[SelectedItemID];
            }
        }
		#endregion

        /***********************************************************************
         ** 
         ** Form Event form closing
         **
         ***********************************************************************/
        #region Form event form closing

        private void Form_Main_FormClosed(object sender, FormClosedEventArgs e)
        {
            // IsActive is 1 only while the module in Main_Slot is active, so a module never
            // activated, or already closed by a slot change, is not closed again.
            if (IsActive == 1)       // you had been active the module
            {
                I8120PM.I8120PM_CloseModule(Globals.Main_Slot); // Close module, you should execute this function before you close the program
            }
        }
		#endregion

        /***********************************************************************
         ** **********************************************************************
         **
         ** Timer
         **
         ** **********************************************************************
         ***********************************************************************/
        #region Timer 

        /***********************************************************************
         ** 
         ** Timer - time interval be set in Timer_PowerValue
         **
         ***********************************************************************/
        #region Timer - timer_PowerValue

        private void timer_PowerValue_Tick(object sender, EventArgs e)
        {
            // Holds 4 channels of 9 values, channel i's values at val[i * 9] to val[i * 9 + 8].
            float[] val = new float[36];		// A place stands data
            ushort str = 0;		// A place stands data

            // A value above 0xFF means no meter has been clicked, which also keeps the later cast
            // to byte from dropping any bits.
            if (Selected_PMID > 0xFF)
                return;
            
            // The timer is off while the read runs and is re-enabled at the end, so the 500 ms
            // interval counts from the end of each refresh.
            timer_PowerValue.Enabled = false;

            // I-8120PM_ReadAllData_FLOAT:
            // Read all measurements from PMID of channel 1~4. unit: floating-point type                   
            Ret = I8120PM.I8120PM_ReadAllData_FLOAT(Globals.Main_Slot, (byte)Selected_PMID, ref str, val);

            // Each box is emptied before its channel is written; when Ret is nonzero, the continue
            // below leaves all four empty.
            for (uint i = 0; i < 4; i++)
            {
                if (i == 0) TBox_CH1.Text = "";
                if (i == 1) TBox_CH2.Text = "";
                if (i == 2) TBox_CH3.Text = "";
                if (i == 3) TBox_CH4.Text = "";
                // A failed read leaves the boxes empty instead of showing zeros as readings.
                if (Ret != 0) continue;

                // The nine lines keep the order of the nine values per channel, appended one by
                // one with CRLF so the multiline box shows one value per line.
                for (uint j = 0; j < 9; j++)
                {
                    if (Globals.MainLanguage == (int)ProgLanguage.S_CHT)	// Chinese Traditional
                    {
                        switch (j)
                        {
                            // For channel 3 (i = 2) the power factor (j = 5) comes from val[2 * 9
                            // + 5] = val[23]; the 0.00000 format shows 230.1 as "230.10000", with
                            // the current culture's decimal sign.
                            case 0: Str = string.Format("電壓: {0:0.00000}\r\n", val[(i * 9) + j]);
                                break;
                            case 1: Str = string.Format("電流: {0:0.00000}\r\n", val[(i * 9) + j]);
                                break;
                            case 2: Str = string.Format("實功率: {0:0.00000}\r\n", val[(i * 9) + j]);
                                break;
                            case 3: Str = string.Format("乏功率: {0:0.00000}\r\n", val[(i * 9) + j]);
                                break;
                            case 4: Str = string.Format("視在功率: {0:0.00000}\r\n", val[(i * 9) + j]);
                                break;
                            case 5: Str = string.Format("功率因數: {0:0.00000}\r\n", val[(i * 9) + j]);
                                break;
                            case 6: Str = string.Format("kWh : {0:0.00000}\r\n", val[(i * 9) + j]);
                                break;
                            case 7: Str = string.Format("kvarh : {0:0.00000}\r\n", val[(i * 9) + j]);
                                break;
                            case 8: Str = string.Format("kVAh : {0:0.00000}\r\n", val[(i * 9) + j]);
                                break;
                        }
                    }
                    else if (Globals.MainLanguage == (int)ProgLanguage.S_CHS)    // Chinese Simplified
                    {
                        switch (j)
                        {
                            case 0: Str = string.Format("电压: {0:0.00000}\r\n", val[(i * 9) + j]);
                                break;
                            case 1: Str = string.Format("电流: {0:0.00000}\r\n", val[(i * 9) + j]);
                                break;
                            case 2: Str = string.Format("实功率: {0:0.00000}\r\n", val[(i * 9) + j]);
                                break;
                            case 3: Str = string.Format("乏功率: {0:0.00000}\r\n", val[(i * 9) + j]);
                                break;
                            case 4: Str = string.Format("视在功率: {0:0.00000}\r\n", val[(i * 9) + j]);
                                break;
                            case 5: Str = string.Format("功率因子: {0:0.00000}\r\n", val[(i * 9) + j]);
                                break;
                            case 6: Str = string.Format("kWh : {0:0.00000}\r\n", val[(i * 9) + j]);
                                break;
                            case 7: Str = string.Format("kvarh : {0:0.00000}\r\n", val[(i * 9) + j]);
                                break;
                            case 8: Str = string.Format("kVAh : {0:0.00000}\r\n", val[(i * 9) + j]);
                                break;
                        }
                    }
                    else    // English
                    {
                        switch (j)
                        {

                            // Any language value other than S_CHT or S_CHS uses these English
                            // labels, including the 2 that Form_Main_Load sets.
                            case 0: Str = string.Format("V: {0:0.00000}\r\n", val[(i * 9) + j]);
                                break;
                            case 1: Str = string.Format("I: {0:0.00000}\r\n", val[(i * 9) + j]);
                                break;
                            case 2: Str = string.Format("kW: {0:0.00000}\r\n", val[(i * 9) + j]);
                                break;
                            case 3: Str = string.Format("kvar: {0:0.00000}\r\n", val[(i * 9) + j]);
                                break;
                            case 4: Str = string.Format("kVA: {0:0.00000}\r\n", val[(i * 9) + j]);
                                break;
                            case 5: Str = string.Format("PF: {0:0.00000}\r\n", val[(i * 9) + j]);
                                break;
                            case 6: Str = string.Format("kWh : {0:0.00000}\r\n", val[(i * 9) + j]);
                                break;
                            case 7: Str = string.Format("kvarh : {0:0.00000}\r\n", val[(i * 9) + j]);
                                break;
                            case 8: Str = string.Format("kVAh : {0:0.00000}\r\n", val[(i * 9) + j]);
                                break;
                        }
                    }

                    // Only the box matching channel i gets the line, so each box ends with that
                    // channel's nine lines.
                    if (i == 0) TBox_CH1.Text += Str;
                    if (i == 1) TBox_CH2.Text += Str;
                    if (i == 2) TBox_CH3.Text += Str;
                    if (i == 3) TBox_CH4.Text += Str;
                }
            }

            // Restarted only once all four boxes have been updated.
            timer_PowerValue.Enabled = true;
        }
        #endregion

        /***********************************************************************
         ** 
         ** Timer - time interval be set in Timer_Status
         **
         ***********************************************************************/
        #region Timer - timer_Status

        private void timer_Status_Tick(object sender, EventArgs e)
        {
            // Starts at 1 because a nonzero status means not OK here; only a returned 0 turns a
            // lamp on.
            byte Meter_CAN_ok = 1;

            Ret = I8120PM.I8120PM_GetCANStatus(Globals.Main_Slot, ref Meter_CAN_ok);

            // if can not get I-8120W CAN bus status
            if (Ret != 0)
            {
                // PBox_OFF and PBox_ON sit almost on top of each other, so swapping their
                // visibility swaps the lamp shown.
                PBox_OFF.Visible = true;
                PBox_ON.Visible = false;
            }
            else
            {
                // Status 0 from a successful call is the only case that shows the on lamp.
                if (Meter_CAN_ok != 0)
                {
                    PBox_OFF.Visible = true;
                    PBox_ON.Visible = false;
                }
                else
                {
                    PBox_OFF.Visible = false;
                    PBox_ON.Visible = true;
                }
            }

            // With no meters listed only the bus lamp is updated.
            if (Globals.Main_PMIDCount == 0)
                return;

            // Display power meters CAN bus status
            for (byte j = 0; j < Globals.Main_PMIDCount; j++)
            {
                // A failed status read shows the off lamp, as for the bus above.
                Ret = I8120PM.I8120PM_GetPowerMeterStatus(Globals.Main_Slot, Globals.Main_PMIDArray[j], ref Meter_CAN_ok);
                if (Ret != 0)
                    Meter_CAN_ok = 1;
                // The list holds one item per PMID in array order, so item j belongs to
                // Main_PMIDArray[j].
                ListViewItem ListItem_One = ListView_AllMeter.Items[j];
                // Image 0 is Light_OFF and image 1 is Light_ON, so a meter that reports 0 gets the
                // on lamp.
                if (Meter_CAN_ok != 0)
                { ListItem_One.ImageIndex = 0; }
                else
                { ListItem_One.ImageIndex = 1; }
            }
        }
        #endregion

        #endregion
    }
}
