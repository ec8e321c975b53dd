/*
 * Shows a two-tab dialog for power meters on the slot in Globals.Main_Slot. The first tab reads
 * and writes a meter's Meter, PT and CT ratios and reads its firmware version. The second tab
 * moves a meter from one ID to another. Each button handler sends a command through I8120PM, waits
 * 500 ms, then fetches the reply, and tries the reply once more after another 500 ms before it
 * shows an error. Any nonzero return from an I8120PM call counts as failure and is shown in the
 * message. Messages use the Chinese texts when Globals.MainLanguage matches ProgLanguage.S_CHT or
 * S_CHS, and English otherwise.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using I8120PM_DotNET;

namespace PAC_CAN_Power_Meter_Utility_XPe
{
    /// <summary>
    /// Keeps no state of its own beyond its controls. Every ID, slot and language value comes from
    /// Globals, and every ratio or version comes from the meter.
    /// </summary>
    public class CForm_AdvancedParameter : Form
    {
        /// <summary>
        /// Only Dispose reads this field. InitializeComponent never assigns it, so it stays null
        /// and the null check in Dispose skips it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private TabControl tabControl1;
        private TabPage tabPage1;
        /// <summary>
        /// Filled by the constructor in the order of Globals.Main_PMIDArray. The three first-tab
        /// handlers use its SelectedIndex directly as an index into that array, so the list and the
        /// array must keep the same order.
        /// </summary>
        private ComboBox ComboBox_PowerMeterID;
        private Label label1;
        private TabPage tabPage2;
        private PictureBox pictureBox1;
        private GroupBox GBox_Ratio;
        /// <summary>
        /// The three ratio boxes hold plain decimal text. The read handler fills them, and the
        /// write handler parses them back.
        /// </summary>
        private TextBox TxtBox_CTRatio;
        private TextBox TxtBox_PTRatio;
        private TextBox TxtBox_MeterRatio;
        private Button Button_SetMeterRatio;
        private Button Button_GetMeterRatio;
        private Label label4;
        private Label label3;
        private Label label2;
        private Label label6;
        private Label label7;
        private Label label8;
        private GroupBox GBox_FirmwareVer;
        private Button Button_ReadPowerMeterFirmware;
        /// <summary>
        /// The only output of the firmware read. It keeps its previous text whenever a read fails.
        /// </summary>
        private Label Label_PMFirmwareVersion;
        private Button Button_ChangePowerMeterID;
        /// <summary>
        /// Holds 256 entries in order 0x00 to 0xFF, so an entry's position is the ID it names.
        /// </summary>
        private ComboBox ComboBox_NewPowerMeterID;
        private Label label10;
        /// <summary>
        /// Built like the new-ID list, so position and ID are again equal.
        /// </summary>
        private ComboBox ComboBox_OldPowerMeterID;
        private Label label9;
        /// <summary>
        /// Releases the container's components, then lets Form release the controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Builds the two tab pages and their controls with layout suspended, then resumes layout
        /// at the end. Both ID lists are filled by loops that format the index as two hex digits; i
        /// = 10 gives "New ID = 0x0A" and "Old ID = 0x0A".
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CForm_AdvancedParameter));
            tabControl1 = new TabControl();
            tabPage1 = new TabPage();
            GBox_FirmwareVer = new GroupBox();
            Button_ReadPowerMeterFirmware = new Button();
            Label_PMFirmwareVersion = new Label();
            GBox_Ratio = new GroupBox();
            TxtBox_CTRatio = new TextBox();
            TxtBox_PTRatio = new TextBox();
            TxtBox_MeterRatio = new TextBox();
            Button_SetMeterRatio = new Button();
            Button_GetMeterRatio = new Button();
            label4 = new Label();
            label3 = new Label();
            label2 = new Label();
            label6 = new Label();
            label7 = new Label();
            label8 = new Label();
            ComboBox_PowerMeterID = new ComboBox();
            label1 = new Label();
            tabPage2 = new TabPage();
            Button_ChangePowerMeterID = new Button();
            ComboBox_NewPowerMeterID = new ComboBox();
            label10 = new Label();
            ComboBox_OldPowerMeterID = new ComboBox();
            label9 = new Label();
            pictureBox1 = new PictureBox();
            tabControl1.SuspendLayout();
            tabPage1.SuspendLayout();
            GBox_FirmwareVer.SuspendLayout();
            GBox_Ratio.SuspendLayout();
            tabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)pictureBox1).BeginInit();
            SuspendLayout();
            // 
            // tabControl1
            // 
            tabControl1.Controls.Add(tabPage1);
            tabControl1.Controls.Add(tabPage2);
            tabControl1.Location = new Point(3, 3);
            tabControl1.Name = "tabControl1";
            tabControl1.SelectedIndex = 0;
            tabControl1.Size = new Size(415, 383);
            tabControl1.TabIndex = 22;
            // 
            // tabPage1
            // 
            tabPage1.Controls.Add(GBox_FirmwareVer);
            tabPage1.Controls.Add(GBox_Ratio);
            tabPage1.Controls.Add(ComboBox_PowerMeterID);
            tabPage1.Controls.Add(label1);
            tabPage1.Location = new Point(4, 21);
            tabPage1.Name = "tabPage1";
            tabPage1.Size = new Size(407, 358);
            tabPage1.TabIndex = 0;
            tabPage1.Text = "Power Meter Parameter";
            // 
            // GBox_FirmwareVer
            // 
            GBox_FirmwareVer.Controls.Add(Button_ReadPowerMeterFirmware);
            GBox_FirmwareVer.Controls.Add(Label_PMFirmwareVersion);
            GBox_FirmwareVer.Location = new Point(17, 225);
            GBox_FirmwareVer.Name = "GBox_FirmwareVer";
            GBox_FirmwareVer.Size = new Size(372, 117);
            GBox_FirmwareVer.TabIndex = 3;
            GBox_FirmwareVer.TabStop = false;
            GBox_FirmwareVer.Text = "Firmware Version of Power Meter";
            // 
            // Button_ReadPowerMeterFirmware
            // 
            Button_ReadPowerMeterFirmware.Font = new Font("Tahoma", 10f);
            Button_ReadPowerMeterFirmware.Location = new Point(30, 62);
            Button_ReadPowerMeterFirmware.Name = "Button_ReadPowerMeterFirmware";
            Button_ReadPowerMeterFirmware.Size = new Size(324, 28);
            Button_ReadPowerMeterFirmware.TabIndex = 3;
            Button_ReadPowerMeterFirmware.Text = "Read Firmware Version of the Power Meter";
            Button_ReadPowerMeterFirmware.Click += new EventHandler(Button_ReadPowerMeterFirmware_Click);
            // 
            // Label_PMFirmwareVersion
            // 
            Label_PMFirmwareVersion.Font = new Font("Tahoma", 10f, FontStyle.Bold);
            Label_PMFirmwareVersion.ForeColor = Color.Green;
            Label_PMFirmwareVersion.Location = new Point(18, 26);
            Label_PMFirmwareVersion.Name = "Label_PMFirmwareVersion";
            Label_PMFirmwareVersion.Size = new Size(239, 20);
            Label_PMFirmwareVersion.TabIndex = 4;
            Label_PMFirmwareVersion.Text = "Firmware Ver : No Information";
            // 
            // GBox_Ratio
            // 
            GBox_Ratio.Controls.Add(TxtBox_CTRatio);
            GBox_Ratio.Controls.Add(TxtBox_PTRatio);
            GBox_Ratio.Controls.Add(TxtBox_MeterRatio);
            GBox_Ratio.Controls.Add(Button_SetMeterRatio);
            GBox_Ratio.Controls.Add(Button_GetMeterRatio);
            GBox_Ratio.Controls.Add(label4);
            GBox_Ratio.Controls.Add(label3);
            GBox_Ratio.Controls.Add(label2);
            GBox_Ratio.Controls.Add(label6);
            GBox_Ratio.Controls.Add(label7);
            GBox_Ratio.Controls.Add(label8);
            GBox_Ratio.Location = new Point(17, 66);
            GBox_Ratio.Name = "GBox_Ratio";
            GBox_Ratio.Size = new Size(372, 140);
            GBox_Ratio.TabIndex = 2;
            GBox_Ratio.TabStop = false;
            GBox_Ratio.Text = "Meter / CT / PT Ratio";
            // 
            // TxtBox_CTRatio
            // 
            TxtBox_CTRatio.Location = new Point(105, 68);
            TxtBox_CTRatio.Name = "TxtBox_CTRatio";
            TxtBox_CTRatio.Size = new Size(119, 22);
            TxtBox_CTRatio.TabIndex = 32;
            // 
            // TxtBox_PTRatio
            // 
            TxtBox_PTRatio.Location = new Point(105, 40);
            TxtBox_PTRatio.Name = "TxtBox_PTRatio";
            TxtBox_PTRatio.Size = new Size(119, 22);
            TxtBox_PTRatio.TabIndex = 31;
            // 
            // TxtBox_MeterRatio
            // 
            TxtBox_MeterRatio.Location = new Point(105, 14);
            TxtBox_MeterRatio.Name = "TxtBox_MeterRatio";
            TxtBox_MeterRatio.Size = new Size(119, 22);
            TxtBox_MeterRatio.TabIndex = 30;
            // 
            // Button_SetMeterRatio
            // 
            Button_SetMeterRatio.Font = new Font("Tahoma", 10f);
            Button_SetMeterRatio.Location = new Point(196, 94);
            Button_SetMeterRatio.Name = "Button_SetMeterRatio";
            Button_SetMeterRatio.Size = new Size(168, 30);
            Button_SetMeterRatio.TabIndex = 23;
            Button_SetMeterRatio.Text = "Write to Power Meter";
            Button_SetMeterRatio.Click += new EventHandler(Button_SetMeterRatio_Click);
            // 
            // Button_GetMeterRatio
            // 
            Button_GetMeterRatio.Font = new Font("Tahoma", 10f);
            Button_GetMeterRatio.Location = new Point(10, 94);
            Button_GetMeterRatio.Name = "Button_GetMeterRatio";
            Button_GetMeterRatio.Size = new Size(173, 30);
            Button_GetMeterRatio.TabIndex = 22;
            Button_GetMeterRatio.Text = "Read From Power Meter";
            Button_GetMeterRatio.Click += new EventHandler(Button_GetMeterRatio_Click);
            // 
            // label4
            // 
            label4.Font = new Font("Tahoma", 10f);
            label4.Location = new Point(230, 42);
            label4.Name = "label4";
            label4.Size = new Size(119, 20);
            label4.TabIndex = 24;
            label4.Text = "(Dec) Units : 0.01";
            // 
            // label3
            // 
            label3.Font = new Font("Tahoma", 10f);
            label3.Location = new Point(230, 68);
            label3.Name = "label3";
            label3.Size = new Size(100, 20);
            label3.TabIndex = 25;
            label3.Text = "(Dec) Units : 1";
            // 
            // label2
            // 
            label2.Font = new Font("Tahoma", 10f);
            label2.Location = new Point(230, 16);
            label2.Name = "label2";
            label2.Size = new Size(100, 20);
            label2.TabIndex = 26;
            label2.Text = "(Dec) Units : 1";
            // 
            // label6
            // 
            label6.Font = new Font("Tahoma", 10f);
            label6.Location = new Point(11, 68);
            label6.Name = "label6";
            label6.Size = new Size(100, 20);
            label6.TabIndex = 27;
            label6.Text = "    CT Ratio :";
            // 
            // label7
            // 
            label7.Font = new Font("Tahoma", 10f);
            label7.Location = new Point(11, 42);
            label7.Name = "label7";
            label7.Size = new Size(100, 20);
            label7.TabIndex = 28;
            label7.Text = "    PT Ratio :";
            // 
            // label8
            // 
            label8.Font = new Font("Tahoma", 10f);
            label8.Location = new Point(11, 16);
            label8.Name = "label8";
            label8.Size = new Size(100, 20);
            label8.TabIndex = 29;
            label8.Text = "Meter Ratio :";
            // 
            // ComboBox_PowerMeterID
            // 
            ComboBox_PowerMeterID.BackColor = Color.FromArgb(192, 192, 255);
            ComboBox_PowerMeterID.Font = new Font("Tahoma", 10f);
            ComboBox_PowerMeterID.Location = new Point(128, 16);
            ComboBox_PowerMeterID.Name = "ComboBox_PowerMeterID";
            ComboBox_PowerMeterID.Size = new Size(261, 24);
            ComboBox_PowerMeterID.TabIndex = 0;
            // 
            // label1
            // 
            label1.Font = new Font("Tahoma", 10f);
            label1.Location = new Point(16, 19);
            label1.Name = "label1";
            label1.Size = new Size(113, 20);
            label1.TabIndex = 1;
            label1.Text = "Power Meter ID : ";
            // 
            // tabPage2
            // 
            tabPage2.Controls.Add(Button_ChangePowerMeterID);
            tabPage2.Controls.Add(ComboBox_NewPowerMeterID);
            tabPage2.Controls.Add(label10);
            tabPage2.Controls.Add(ComboBox_OldPowerMeterID);
            tabPage2.Controls.Add(label9);
            tabPage2.Controls.Add(pictureBox1);
            tabPage2.Location = new Point(4, 21);
            tabPage2.Name = "tabPage2";
            tabPage2.Size = new Size(407, 358);
            tabPage2.TabIndex = 1;
            tabPage2.Text = "Change Power Meter ID";
            // 
            // Button_ChangePowerMeterID
            // 
            Button_ChangePowerMeterID.Font = new Font("Tahoma", 10f);
            Button_ChangePowerMeterID.Location = new Point(160, 266);
            Button_ChangePowerMeterID.Name = "Button_ChangePowerMeterID";
            Button_ChangePowerMeterID.Size = new Size(217, 32);
            Button_ChangePowerMeterID.TabIndex = 15;
            Button_ChangePowerMeterID.Text = "Change to New ID";
            Button_ChangePowerMeterID.Click += new EventHandler(Button_ChangePowerMeterID_Click);
            // 
            // ComboBox_NewPowerMeterID
            // 
            ComboBox_NewPowerMeterID.BackColor = Color.FromArgb(128, 255, 128);
            object[] newIdItems = new object[256];
            for (int i = 0; i < newIdItems.Length; i++)
            {
                newIdItems[i] = "New ID = 0x" + i.ToString("X2");
            }
            ComboBox_NewPowerMeterID.Items.AddRange(newIdItems);
            ComboBox_NewPowerMeterID.Location = new Point(160, 315);
            ComboBox_NewPowerMeterID.Name = "ComboBox_NewPowerMeterID";
            ComboBox_NewPowerMeterID.Size = new Size(217, 20);
            ComboBox_NewPowerMeterID.TabIndex = 14;
            // 
            // label10
            // 
            label10.Font = new Font("Tahoma", 10f);
            label10.Location = new Point(16, 315);
            label10.Name = "label10";
            label10.Size = new Size(142, 20);
            label10.TabIndex = 16;
            label10.Text = "New Power Meter ID : ";
            // 
            // ComboBox_OldPowerMeterID
            // 
            ComboBox_OldPowerMeterID.BackColor = Color.FromArgb(192, 192, 255);
            ComboBox_OldPowerMeterID.Font = new Font("Tahoma", 10f);
            object[] oldIdItems = new object[256];
            for (int i = 0; i < oldIdItems.Length; i++)
            {
                oldIdItems[i] = "Old ID = 0x" + i.ToString("X2");
            }
            ComboBox_OldPowerMeterID.Items.AddRange(oldIdItems);
            ComboBox_OldPowerMeterID.Location = new Point(160, 228);
            ComboBox_OldPowerMeterID.Name = "ComboBox_OldPowerMeterID";
            ComboBox_OldPowerMeterID.Size = new Size(217, 24);
            ComboBox_OldPowerMeterID.TabIndex = 13;
            // 
            // label9
            // 
            label9.Font = new Font("Tahoma", 10f);
            label9.Location = new Point(23, 231);
            label9.Name = "label9";
            label9.Size = new Size(142, 20);
            label9.TabIndex = 17;
            label9.Text = "Old Power Meter ID : ";
            // 
            // pictureBox1
            // 
            pictureBox1.Image = (Image)resources.GetObject("pictureBox1.Image");
            pictureBox1.Location = new Point(28, 8);
            pictureBox1.Name = "pictureBox1";
            pictureBox1.Size = new Size(342, 195);
            pictureBox1.TabIndex = 10;
            pictureBox1.TabStop = false;
            // 
            // CForm_AdvancedParameter
            // 
            AutoScaleDimensions = new SizeF(6f, 12f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(421, 388);
            Controls.Add(tabControl1);
            Name = "CForm_AdvancedParameter";
            Text = "Form_AdvancedParameter";
            tabControl1.ResumeLayout(false);
            tabPage1.ResumeLayout(false);
            GBox_FirmwareVer.ResumeLayout(false);
            GBox_Ratio.ResumeLayout(false);
            GBox_Ratio.PerformLayout();
            tabPage2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)pictureBox1).EndInit();
            ResumeLayout(false);
        }
        /// <summary>
        /// Fills the meter list from Globals and sets the starting selections. InitializeComponent
        /// must run first, because every line after it writes to controls it creates.
        /// </summary>
        public CForm_AdvancedParameter()
        {
            InitializeComponent();

            // Replaces the firmware group caption set in InitializeComponent with one in the
            // chosen language.
            if (Globals.MainLanguage == (int)ProgLanguage.S_CHT)
            {
                GBox_FirmwareVer.Text = "電錶韌體版本資訊";
            }
            else if (Globals.MainLanguage == (int)ProgLanguage.S_CHS)
            {
                GBox_FirmwareVer.Text = "电表韧体版本信息";
            }
            else
            {
                GBox_FirmwareVer.Text = "Firmware Version of the Power Meter";
            }
            // Overrides the caption set in InitializeComponent, whatever the language.
            GBox_Ratio.Text = "Meter / PT / CT Ratio";
            // Clears the list before filling it, so it holds exactly Globals.Main_PMIDCount
            // entries.
            ComboBox_PowerMeterID.Items.Clear();
            // With no known meters the list stays empty and SelectedIndex stays -1. The read and
            // write handlers then do nothing.
            if (Globals.Main_PMIDCount != 0)
            {
                // Each stored ID is shown as two hex digits; an ID of 31 appears as "ID = 0x1F".
                // Entry i matches Globals.Main_PMIDArray[i].
                for (int i = 0; i < Globals.Main_PMIDCount; i++)
                {
                    string PMIDString = "ID = 0x" + Globals.Main_PMIDArray[i].ToString("X2");
                    ComboBox_PowerMeterID.Items.Add(PMIDString);
                }
                // Selects the first meter; text typed into the list still leaves it at -1.
                ComboBox_PowerMeterID.SelectedIndex = 0;
            }
            // Both ID lists start at 0x00, so the change-ID handler has a selection unless text is
            // typed into a list.
            ComboBox_OldPowerMeterID.SelectedIndex = 0;
            ComboBox_NewPowerMeterID.SelectedIndex = 0;
        }

        /// <summary>
        /// Reads the three ratios in two steps: a command is sent, and after a pause the values are
        /// fetched. The boxes change only when the fetch returns 0.
        /// </summary>
        private void Button_GetMeterRatio_Click(object sender, EventArgs e)
        {
            byte PMID;
            // Start at zero, since they are passed by ref to the fetch call.
            ushort Meter_Ratio = 0, PT_Ratio = 0, CT_Ratio = 0;
            string ErrStr;
            // Nothing is read while no meter is chosen.
            if (ComboBox_PowerMeterID.SelectedIndex < 0)
                return;
            // Maps the list position to the meter's ID through Globals.Main_PMIDArray.
            PMID = Globals.Main_PMIDArray[ComboBox_PowerMeterID.SelectedIndex];
            // Only sends the request. The ratios come back later through I8120PM_GetRatioValue.
            uint rVal = I8120PM.I8120PM_GetRatioCMD(Globals.Main_Slot, PMID);
            if (rVal != 0)
            {
                if (Globals.MainLanguage == (int)ProgLanguage.S_CHT)
                {
                    ErrStr = string.Format("發送查詢Ratio命令時，發生錯誤！ (電錶ID = 0x{0}) Error : {1}", PMID.ToString("X2"), rVal);
                }
                else if (Globals.MainLanguage == (int)ProgLanguage.S_CHS)
                {
                    ErrStr = string.Format("发送查询Ratio命令时，发生错误！ (电表ID = 0x{0}) Error : {1}", PMID.ToString("X2"), rVal);
                }
                else
                {
                    ErrStr = string.Format("Getting Meter Ratio Command from Power Meter(ID = 0x{0}) Error : {1}", PMID.ToString("X2"), rVal);
                }
                MessageBox.Show(ErrStr, "Power Meter Master Utility", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                return;
            }
            // Gives the meter time to answer before the fetch. The wait runs on the UI thread, so
            // the form does not respond for 500 ms, or 1 s when the retry runs.
            System.Threading.Thread.Sleep(500);
            // Fills the three ratios by ref when it returns 0.
            rVal = I8120PM.I8120PM_GetRatioValue(Globals.Main_Slot, PMID, ref Meter_Ratio, ref PT_Ratio, ref CT_Ratio);
            if (rVal != 0)
            {
                // A single retry after a second pause. A second failure shows an error, and the
                // boxes keep their old text.
                System.Threading.Thread.Sleep(500);
                rVal = I8120PM.I8120PM_GetRatioValue(Globals.Main_Slot, PMID, ref Meter_Ratio, ref PT_Ratio, ref CT_Ratio);
                if (rVal != 0)
                {
                    if (Globals.MainLanguage == (int)ProgLanguage.S_CHT)
                    {
                        ErrStr = string.Format("取得電錶 Ratio 設定值時，發生錯誤！(電錶ID = 0x{0}) Error : {1}", PMID.ToString("X2"), rVal);
                    }
                    else if (Globals.MainLanguage == (int)ProgLanguage.S_CHS)
                    {
                        ErrStr = string.Format("取得电表 Ratio 设定值时，发生错误！(电表ID = 0x{0}) Error : {1}", PMID.ToString("X2"), rVal);
                    }
                    else
                    {
                        ErrStr = string.Format("Getting Meter Ratio Value from Power Meter(ID = 0x{0}) Error : {1}", PMID.ToString("X2"), rVal);
                    }
                    MessageBox.Show(ErrStr, "Power Meter Master Utility", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                    return;
                }
            }
            // Reached when either fetch returned 0. Values are shown in decimal, so 1200 shows as
            // "1200".
            TxtBox_MeterRatio.Text = Meter_Ratio.ToString();
            TxtBox_PTRatio.Text = PT_Ratio.ToString();
            TxtBox_CTRatio.Text = CT_Ratio.ToString();
        }

        /// <summary>
        /// Writes the three ratios to the chosen meter. It asks for confirmation, parses and
        /// range-checks all three boxes, then sends the command and waits for the reply. Any failed
        /// step shows a message and returns before later steps run.
        /// </summary>
        private void Button_SetMeterRatio_Click(object sender, EventArgs e)
        {
            int Meter_Ratio, PT_Ratio, CT_Ratio;
            uint Val;
            ulong Stat = 0;
            string ErrStr;
            // Nothing is written while no meter is chosen.
            if (ComboBox_PowerMeterID.SelectedIndex < 0)
                return;
            // Same list-position-to-ID mapping as in the read handler.
            var PMID = Globals.Main_PMIDArray[ComboBox_PowerMeterID.SelectedIndex];
            if (Globals.MainLanguage == (int)ProgLanguage.S_CHT)
            {
                ErrStr = "這個將會把目前新的 Meter , PT 以及 CT ratio 寫到指定的電錶內． " + '\n' + "您確定要做這個動作嗎?";
            }
            else if (Globals.MainLanguage == (int)ProgLanguage.S_CHS)
            {
                ErrStr = "这个将会把目前新的 Meter , PT 以及 CT ratio 写到指定的电表内． " + '\n' + "您确定要做这个动作吗?";
            }
            else
            {
                ErrStr = "This will change the Meter , PT and CT ratio of the Power Meter to the new values.  " + '\n' + "Do you really do it?";
            }
            // Button2, the No button, is the default, so pressing Enter cancels the write.
            if (MessageBox.Show(ErrStr, "Power Meter Master Utility", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
            {
                return;
            }
            // int.Parse reads the text with the current culture. Empty text, fractions, hex and
            // values above 65535, which the meter cannot hold, all end up here and stop the write
            // with a message.
            try
            {
                Meter_Ratio = int.Parse(TxtBox_MeterRatio.Text);
                if (Meter_Ratio > ushort.MaxValue) throw new OverflowException();
            }
            catch (Exception)
            {
                if (Globals.MainLanguage == (int)ProgLanguage.S_CHT)
                {
                    ErrStr = string.Format("您輸入的 Meter Ratio ( {0} ) 不是正確的十進位數字. " + "\r\n " + "請重新確認!!", TxtBox_MeterRatio.Text);
                }
                else if (Globals.MainLanguage == (int)ProgLanguage.S_CHS)
                {
                    ErrStr = string.Format("您输入的 Meter Ratio ( {0} ) 不是正确的十进制数. " + "\r\n " + "请重新确认!!", TxtBox_MeterRatio.Text);
                }
                else
                {
                    ErrStr = string.Format("The Meter Ratio ( {0} ) is not a correct number. " + "\r\n " + "Please check again!!", TxtBox_MeterRatio.Text);
                }
                MessageBox.Show(ErrStr, "Power Meter Master Utility", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                return;
            }
            // The boxes are checked in the order Meter, PT, CT. The first bad one returns, so at
            // most one message appears and later boxes go unchecked.
            try
            {
                PT_Ratio = int.Parse(TxtBox_PTRatio.Text);
                if (PT_Ratio > ushort.MaxValue) throw new OverflowException();
            }
            catch (Exception)
            {
                if (Globals.MainLanguage == (int)ProgLanguage.S_CHT)
                {
                    ErrStr = string.Format("您輸入的 PT Ratio ( {0} ) 不是正確的十進位數字. " + "\r\n " + "請重新確認!!", TxtBox_PTRatio.Text);
                }
                else if (Globals.MainLanguage == (int)ProgLanguage.S_CHS)
                {
                    ErrStr = string.Format("您输入的 PT Ratio ( {0} ) 不是正确的十进制数. " + "\r\n " + "请重新确认!!", TxtBox_PTRatio.Text);
                }
                else
                {
                    ErrStr = string.Format("The PT Ratio ( {0} ) is not a correct number. " + "\r\n " + "Please check again!!", TxtBox_PTRatio.Text);
                }
                MessageBox.Show(ErrStr, "Power Meter Master Utility", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                return;
            }
            try
            {
                CT_Ratio = int.Parse(TxtBox_CTRatio.Text);
                if (CT_Ratio > ushort.MaxValue) throw new OverflowException();
            }
            catch (Exception)
            {
                if (Globals.MainLanguage == (int)ProgLanguage.S_CHT)
                {
                    ErrStr = string.Format("您輸入的 CT Ratio ( {0} ) 不是正確的十進位數字. " + "\r\n " + "請重新確認!!", TxtBox_CTRatio.Text);
                }
                else if (Globals.MainLanguage == (int)ProgLanguage.S_CHS)
                {
                    ErrStr = string.Format("您输入的 CT Ratio ( {0} ) 不是正确的十进制数. " + "\r\n " + "请重新确认!!", TxtBox_CTRatio.Text);
                }
                else
                {
                    ErrStr = string.Format("The CT Ratio ( {0} ) is not a correct number. " + "\r\n " + "Please check again!!", TxtBox_CTRatio.Text);
                }
                MessageBox.Show(ErrStr, "Power Meter Master Utility", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                return;
            }
            // Here only negative values are refused. Zero passes all three checks and is sent.
            if (Meter_Ratio < 0)
            {
                // For example, "-5" parses as -5 and passes the upper bound check, but is stopped
                // here before anything reaches the meter.
                if (Globals.MainLanguage == (int)ProgLanguage.S_CHT)
                {
                    ErrStr = string.Format("您輸入的 Meter Ratio ( {0} ) 不是一個正數. " + "\r\n " + "新重新確認!!", Meter_Ratio);
                }
                else if (Globals.MainLanguage == (int)ProgLanguage.S_CHS)
                {
                    ErrStr = string.Format("您输入的 Meter Ratio ( {0} ) 不是一个正数. " + "\r\n " + "新重新确认!!", Meter_Ratio);
                }
                else
                {
                    ErrStr = string.Format("The Meter Ratio ( {0} ) is not a postive number. " + "\r\n " + "Please check again!!", Meter_Ratio);
                }
                MessageBox.Show(ErrStr, "Power Meter Master Utility", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                return;
            }
            // Same rule as for the Meter ratio. A negative PT value stops the write even when the
            // Meter value is valid.
            if (PT_Ratio < 0)
            {
                if (Globals.MainLanguage == (int)ProgLanguage.S_CHT)
                {
                    ErrStr = string.Format("您輸入的 PT Ratio ( {0} ) 不是一個正數. " + "\r\n " + "新重新確認!!", PT_Ratio);
                }
                else if (Globals.MainLanguage == (int)ProgLanguage.S_CHS)
                {
                    ErrStr = string.Format("您输入的 PT Ratio ( {0} ) 不是一个正数. " + "\r\n " + "新重新确认!!", PT_Ratio);
                }
                else
                {
                    ErrStr = string.Format("The PT Ratio ( {0} ) is not a postive number. " + "\r\n " + "Please check again!!", PT_Ratio);
                }
                MessageBox.Show(ErrStr, "Power Meter Master Utility", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                return;
            }
            // Last range check. After it all three values lie in 0..65535.
            if (CT_Ratio < 0)
            {
                if (Globals.MainLanguage == (int)ProgLanguage.S_CHT)
                {
                    ErrStr = string.Format("您輸入的 CT Ratio ( {0} ) 不是一個正數. " + "\r\n " + "新重新確認!!", CT_Ratio);
                }
                else if (Globals.MainLanguage == (int)ProgLanguage.S_CHS)
                {
                    ErrStr = string.Format("您输入的 CT Ratio ( {0} ) 不是一个正数. " + "\r\n " + "新重新确认!!", CT_Ratio);
                }
                else
                {
                    ErrStr = string.Format("The CT Ratio ( {0} ) is not a postive number. " + "\r\n " + "Please check again!!", CT_Ratio);
                }
                MessageBox.Show(ErrStr, "Power Meter Master Utility", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                return;
            }
            // The meter takes each ratio as an unsigned 16-bit value. The checks above keep each
            // value within 0..65535, so the cast changes none.
            Val = I8120PM.I8120PM_SetRatioCMD(Globals.Main_Slot, PMID, (ushort)Meter_Ratio, (ushort)PT_Ratio, (ushort)CT_Ratio);
            // A nonzero return means the command was not sent, so no reply is awaited.
            if (Val != 0)
            {
                if (Globals.MainLanguage == (int)ProgLanguage.S_CHT)
                {
                    ErrStr = string.Format("設定電錶 Meter , PT 以及 CT ratio的命令發送時，發生錯誤! 電錶ID(0x{0}) Command Error : {1}", PMID.ToString("X2"), Val);
                }
                else if (Globals.MainLanguage == (int)ProgLanguage.S_CHS)
                {
                    ErrStr = string.Format("设定电表 Meter , PT 以及 CT ratio的命令发送时，发生错误! 电表ID(0x{0}) Command Error : {1}", PMID.ToString("X2"), Val);
                }
                else
                {
                    ErrStr = string.Format("Setting the  Meter , PT and CT ratio of the Power Meter ID(0x{0}) Command Error : {1}", PMID.ToString("X2"), Val);
                }
                MessageBox.Show(ErrStr, "Power Meter Master Utility", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                return;
            }
            // Gives the meter time to apply the ratios and answer.
            System.Threading.Thread.Sleep(500);
            // Only the return value decides success here. As in the read handler, one retry
            // follows a 500 ms pause.
            Val = I8120PM.I8120PM_SetRatioResp(Globals.Main_Slot, PMID, ref Stat);
            if (Val != 0)
            {
                System.Threading.Thread.Sleep(500);
                Val = I8120PM.I8120PM_SetRatioResp(Globals.Main_Slot, PMID, ref Stat);
                if (Val != 0)
                {
                    if (Globals.MainLanguage == (int)ProgLanguage.S_CHT)
                    {
                        ErrStr = string.Format("等待設定電錶 Meter , PT 以及 CT ratio 的回應值時，發生錯誤! 電錶ID(0x{0}) Response Error : {1}", PMID.ToString("X2"), Val);
                    }
                    else if (Globals.MainLanguage == (int)ProgLanguage.S_CHS)
                    {
                        ErrStr = string.Format("等待设定电表 Meter , PT 以及 CT ratio 的回应值时，发生错误! 电表ID(0x{0}) Response Error : {1}", PMID.ToString("X2"), Val);
                    }
                    else
                    {
                        ErrStr = string.Format("Setting the  Meter , PT and CT ratio of the Power Meter ID(0x{0}) Response Error : {1}", PMID.ToString("X2"), Val);
                    }
                    MessageBox.Show(ErrStr, "Power Meter Master Utility", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                    return;
                }
            }
            // Shown only after a reply returned 0, on the first try or the retry.
            if (Globals.MainLanguage == (int)ProgLanguage.S_CHT)
            {
                ErrStr = "電錶的 Meter, PT 以及 CT ratio 已經修改成功!";
            }
            else if (Globals.MainLanguage == (int)ProgLanguage.S_CHS)
            {
                ErrStr = "电表的 Meter, PT 以及 CT ratio 已经修改成功!";
            }
            else
            {
                ErrStr = "The Meter, PT and CT ratio have been changed successfully!";
            }
            MessageBox.Show(ErrStr, "Power Meter Master Utility", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
        }
        /// <summary>
        /// Reads the chosen meter's firmware version with the same send, wait, fetch and one-retry
        /// sequence as the ratio read. The label is updated only on success.
        /// </summary>
        private void Button_ReadPowerMeterFirmware_Click(object sender, EventArgs e)
        {
            byte PMID;
            // Starts at zero and is filled by ref when the fetch returns 0.
            ushort Version = 0;
            string ErrStr;
            // Nothing is read while no meter is chosen.
            if (ComboBox_PowerMeterID.SelectedIndex < 0)
                return;
            PMID = Globals.Main_PMIDArray[ComboBox_PowerMeterID.SelectedIndex];
            // Sends the version request. The value comes back through I8120PM_GetPMFirmVerValue.
            uint rVal = I8120PM.I8120PM_GetPMFirmVerCMD(Globals.Main_Slot, PMID);
            if (rVal != 0)
            {
                if (Globals.MainLanguage == (int)ProgLanguage.S_CHT)
                {
                    ErrStr = string.Format("查詢電錶韌體的命令發送時，發生錯誤! (電錶ID = 0x{0}) Error : {1}", PMID.ToString("X2"), rVal);
                }
                else if (Globals.MainLanguage == (int)ProgLanguage.S_CHS)
                {
                    ErrStr = string.Format("查询电表韧体的命令发送时，发生错误! (电表ID = 0x{0}) Error : {1}", PMID.ToString("X2"), rVal);
                }
                else
                {
                    ErrStr = string.Format("Getting Firmware Version Command from Power Meter(ID = 0x{0}) Error : {1}", PMID.ToString("X2"), rVal);
                }
                MessageBox.Show(ErrStr, "Power Meter Master Utility", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                return;
            }
            // Same 500 ms wait on the UI thread as in the other handlers.
            System.Threading.Thread.Sleep(500);
            rVal = I8120PM.I8120PM_GetPMFirmVerValue(Globals.Main_Slot, PMID, ref Version);
            if (rVal != 0)
            {
                System.Threading.Thread.Sleep(500);
                // The one retry. A second failure leaves the label unchanged.
                rVal = I8120PM.I8120PM_GetPMFirmVerValue(Globals.Main_Slot, PMID, ref Version);
                if (rVal != 0)
                {
                    if (Globals.MainLanguage == (int)ProgLanguage.S_CHT)
                    {
                        ErrStr = string.Format("等待電錶韌體版本回應時，發生錯誤!(電錶ID = 0x{0}) Error : {1}", PMID.ToString("X2"), rVal);
                    }
                    else if (Globals.MainLanguage == (int)ProgLanguage.S_CHS)
                    {
                        ErrStr = string.Format("等待电表韧体版本响应时，发生错误!(电表ID = 0x{0}) Error : {1}", PMID.ToString("X2"), rVal);
                    }
                    else
                    {
                        ErrStr = string.Format("Getting Firmware Version Value from Power Meter(ID = 0x{0}) Error : {1}", PMID.ToString("X2"), rVal);
                    }
                    MessageBox.Show(ErrStr, "Power Meter Master Utility", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                    return;
                }
            }
            // Shows the version as four hex digits followed by ".0"; a Version of 0x0102 becomes
            // "0102.0".
            if (Globals.MainLanguage == (int)ProgLanguage.S_CHT)
            {
                ErrStr = string.Format("韌體版本 : {0}.0", Version.ToString("X4"));
            }
            else if (Globals.MainLanguage == (int)ProgLanguage.S_CHS)
            {
                ErrStr = string.Format("韧体版本 : {0}.0", Version.ToString("X4"));
            }
            else
            {
                ErrStr = string.Format("Firmware Ver : {0}.0", Version.ToString("X4"));
            }
            // The label is written only here, so an error at any earlier step keeps the previous
            // version text.
            Label_PMFirmwareVersion.Text = ErrStr;
        }
        /// <summary>
        /// Moves a meter from the ID in the old list to the ID in the new list. It asks for
        /// confirmation, sends the command, then waits for the reply. It does not change
        /// Globals.Main_PMIDArray or the first tab's list, which the constructor alone fills.
        /// </summary>
        private void Button_ChangePowerMeterID_Click(object sender, EventArgs e)
        {
            uint rVal;
            ulong Stat = 0;
            string ErrStr;
            // Nothing is changed while text typed into an ID list leaves no ID chosen.
            if (ComboBox_OldPowerMeterID.SelectedIndex < 0 || ComboBox_NewPowerMeterID.SelectedIndex < 0)
                return;
            if (Globals.MainLanguage == (int)ProgLanguage.S_CHT)
            {
                ErrStr = "這個動作將會改變電錶的軟體站號，把原本的電錶站號修改到新的站號體.  " + '\n' + "您確定要執行這個動作嗎?";
            }
            else if (Globals.MainLanguage == (int)ProgLanguage.S_CHS)
            {
                ErrStr = "这个动作将会改变电表的软件站号，把原本的电表站号修改到新的站号体.  " + '\n' + "您确定要执行这个动作吗?";
            }
            else
            {
                ErrStr = "This will change the software ID of the Power Meter to new ID value.  " + '\n' + "Do you really do it?";
            }
            // As in the ratio write, No is the default button, so Enter cancels.
            if (MessageBox.Show(ErrStr, "Power Meter Master Utility", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
            {
                return;
            }
            // SelectedIndex is 0..255, so the cast keeps it unchanged; position 26 gives ID 0x1A.
            // Equal old and new IDs pass through and are sent as they are.
            byte OldPMID = (byte)ComboBox_OldPowerMeterID.SelectedIndex;
            byte NewPMID = (byte)ComboBox_NewPowerMeterID.SelectedIndex;
            // The command is addressed with the old ID, since that is where the meter answers
            // before the change.
            rVal = I8120PM.I8120PM_SetNewPMIDCMD(Globals.Main_Slot, OldPMID, NewPMID);
            if (rVal != 0)
            {
                if (Globals.MainLanguage == (int)ProgLanguage.S_CHT)
                {
                    ErrStr = string.Format("修改電錶站號的命令發送時，發生錯誤！ 原本站號(0x{0})  新的站號(0x{1}) Error : {2}", OldPMID.ToString("X2"), NewPMID.ToString("X2"), rVal);
                }
                else if (Globals.MainLanguage == (int)ProgLanguage.S_CHS)
                {
                    ErrStr = string.Format("修改电表站号的命令发送时，发生错误！ 原本站号(0x{0})  新的站号(0x{1}) Error : {2}", OldPMID.ToString("X2"), NewPMID.ToString("X2"), rVal);
                }
                else
                {
                    ErrStr = string.Format("Changing the Power Meter Command from old ID(0x{0}) to new ID(0x{1}) Error : {2}", OldPMID.ToString("X2"), NewPMID.ToString("X2"), rVal);
                }
                MessageBox.Show(ErrStr, "Power Meter Master Utility", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                return;
            }
            // Gives the meter time to take the new ID before its reply is read.
            System.Threading.Thread.Sleep(500);
            // The reply is read with NewPMID, not OldPMID, as the meter's address once the command
            // has taken effect. One retry follows a 500 ms pause.
            rVal = I8120PM.I8120PM_SetNewPMIDResp(Globals.Main_Slot, NewPMID, ref Stat);
            if (rVal != 0)
            {
                System.Threading.Thread.Sleep(500);
                rVal = I8120PM.I8120PM_SetNewPMIDResp(Globals.Main_Slot, NewPMID, ref Stat);
                if (rVal != 0)
                {
                    if (Globals.MainLanguage == (int)ProgLanguage.S_CHT)
                    {
                        ErrStr = string.Format("等待修改電錶的回應時，發生錯誤! 原本的電錶站號(0x{0})  新的電錶站號(0x{1}) Error : {2}", OldPMID.ToString("X2"), NewPMID.ToString("X2"), rVal);
                    }
                    else if (Globals.MainLanguage == (int)ProgLanguage.S_CHS)
                    {
                        ErrStr = string.Format("等待修改电表的回应时，发生错误! 原本的电表站号(0x{0})  新的电表站号(0x{1}) Error : {2}", OldPMID.ToString("X2"), NewPMID.ToString("X2"), rVal);
                    }
                    else
                    {
                        ErrStr = string.Format("Changing the Power Meter Response from old ID(0x{0}) to new ID(0x{1}) Error : {2}", OldPMID.ToString("X2"), NewPMID.ToString("X2"), rVal);
                    }
                    MessageBox.Show(ErrStr, "Power Meter Master Utility", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                    return;
                }
            }
            if (Globals.MainLanguage == (int)ProgLanguage.S_CHT)
            {
                ErrStr = "電錶的軟體站號已經修改成功!";
            }
            else if (Globals.MainLanguage == (int)ProgLanguage.S_CHS)
            {
                ErrStr = "电表的软件站号已经修改成功!";
            }
            else
            {
                ErrStr = "The ID have been changed successfully!";
            }
            // Reached only when a reply under the new ID returned 0.
            MessageBox.Show(ErrStr, "Power Meter Master Utility", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
        }
    }
}
