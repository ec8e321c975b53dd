/*
 * A settings dialog for a power-meter module in the slot held by Globals.Main_Slot, built on the
 * I8120PM library. The first time the form is activated it reads the firmware and DLL versions,
 * the auto-response time, the CAN baud rate and the list of selected meter IDs, and shows them.
 * The three Set buttons each write one value back to the module, and the messages they show ask
 * for a firmware reset. While the user ticks or unticks rows in the 256-row list, ItemCheck keeps
 * a running count of checked rows, and the Set Power Meter button uses that count to enforce its
 * limit of 45.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using I8120PM_DotNET;//for I8120PM dll.

namespace PAC_CAN_Power_Meter_Utility_XPe
{
	/// <summary>
	/// Summary description for Form_Parameter.
	/// </summary>
	public class CForm_Parameter : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label6;
		/// <summary>
		/// Running count of checked list rows, kept only by ListView_PowerMeter_ItemCheck.
		/// </summary>
		private byte New_PMIDCount;
		private string Str;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label Label_SelectedCount;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Button Btn_SetPMIDs;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.ListView ListView_PowerMeter;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.Button Btn_SetAutoRespTime;
		private System.Windows.Forms.ComboBox ComboBox_BaudRate;
		private System.Windows.Forms.Button Btn_SetBaudRate;
		private System.Windows.Forms.TextBox TBox_AutoRespTime;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox TBox_DLLVer;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox TBox_FirmwareVer;
		private System.Windows.Forms.Label label1;
		private byte UpdateFlag = 1;   // 0 stop updata  1 update all.

		public CForm_Parameter()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			UpdateFlag = 1;
		}

		private void CForm_Parameter_Activated(object sender, System.EventArgs e)
		{
			uint Version,ret;
			uint Time=0x00;
			byte BaudRate=0x00;
			string Str;
			byte i;
			// The module's list is read into the dialog's own copy: Globals keeps the main window's
			// list, which its status timer walks row by row until Reset reads the module again.
			byte PMIDCount=0;
			byte[] PMIDArray=new byte[45];

			// Activated fires each time the form regains focus, so this flag limits the module
			// reads to the first activation after construction.
			if (UpdateFlag == 0)
			{
				return;
			}
			else
				UpdateFlag=0;

			Version=I8120PM.I8120PM_GetFirmwareVersion(Globals.Main_Slot);
			// Each nibble becomes one digit, so 0x123 gives (1).(2)(3), shown as "1.23".
			Str=String.Format("{0}.{1}{2}",
				(Version >> 8)&0x0F,
				(Version >> 4)&0x0F,
				Version&0x0F);
			TBox_FirmwareVer.Text=Str;
			
			Version=I8120PM.I8120PM_GetDLLVersion();
			Str=String.Format("{0}.{1}{2}",
				(Version >> 8)&0x0F,
				(Version >> 4)&0x0F,
				Version&0x0F);
			TBox_DLLVer.Text=Str;

			ret=I8120PM.I8120PM_GetAutoRespTime(Globals.Main_Slot,ref Time);
			//If Read Auto Response Time Error, Show The Error.
			if (ret != 0)
				MessageBox.Show(String.Format("Read Auto Response Time Error {0}",ret));
			else
				TBox_AutoRespTime.Text=Time.ToString();

			ret=I8120PM.I8120PM_GetBaudRate(Globals.Main_Slot,ref BaudRate);
			//If Read Baud Rate Error, Show The Error; the meter IDs are still read below.
			if (ret != 0)
			{
				Str=String.Format("Read Baud Rate Error {0}",ret);
				MessageBox.Show(Str);
			}
			else
				ComboBox_BaudRate.SelectedIndex=BaudRate;

			//Get Set The Power Meter.
			ret = I8120PM.I8120PM_GetPMIDs(Globals.Main_Slot,ref PMIDCount,PMIDArray);
			if (ret != 0)
			{
				MessageBox.Show("Error : "+ret);
				return;
			}
			for (i = 0; i < PMIDCount; i++)
			{
				// The designer builds exactly 256 rows in ID order, so an ID is also its row
				// index: ID 0x1F checks row 31. Setting Checked raises ItemCheck, which counts the
				// row into New_PMIDCount.
				ListView_PowerMeter.Items[PMIDArray[i]].Checked=true;
			}
			Str="( " + PMIDCount+" Meters Selected )"; 
			Label_SelectedCount.Text=Str;



		}

		private void ListView_PowerMeter_ItemCheck(object sender, System.Windows.Forms.ItemCheckEventArgs e)
		{
			//This code checks the new value and the current value of each checkbox
			//selecting the value returned allows you to check the value of each
			//check box as you click on another check box
			//This is useful when you want to keep a count of the number of check boxe
			//which are checked

			if(e.NewValue==CheckState.Checked && e.CurrentValue==0)
			{
				New_PMIDCount++;
			}
			else if(e.NewValue==0 && e.CurrentValue==CheckState.Checked)
			{
				New_PMIDCount--;
			}

			Str="( " + New_PMIDCount+" Meters Selected )"; 
			Label_SelectedCount.Text=Str;

		}

		private void Btn_SetBaudRate_Click(object sender, System.EventArgs e)
		{
			uint ret;
			// Nothing is stored while no rate is chosen, e.g. after a failed read or typed text.
			if (ComboBox_BaudRate.SelectedIndex < 0)
				return;
			// The index is sent as the rate code: 0 is 125K, 1 is 250K and 2 is 500K. These match
			// the combo order, the same mapping Activated uses when it shows the value it reads.
			byte BaudRate = Convert.ToByte(ComboBox_BaudRate.SelectedIndex);

			ret=I8120PM.I8120PM_SetBaudRate(Globals.Main_Slot,BaudRate);
			if (ret !=0)
			{
				MessageBox.Show("Set BaudRate Error(" + Convert.ToString(ret) + ")!");
				return;
			}
			MessageBox.Show("Set BaudRate OK! \n Please reset firmware to make the changes enable!!");
		}

		private void Btn_SetAutoRespTime_Click(object sender, System.EventArgs e)
		{	if (TBox_AutoRespTime.Text.Length<1)
			{
				MessageBox.Show("This is not a Decimal value.");
				return;
			}
			uint ret,time;
			try
			{
				// Convert.ToUInt32 throws on text that is not digits, on negative numbers and on
				// values above 4294967295, and each of those ends at the catch below.
				time = Convert.ToUInt32(TBox_AutoRespTime.Text);
			}
			catch(Exception)
			{
				MessageBox.Show("This is not a Decimal value.");
				return;
			}
			
			// Values below 100 are raised to 100 before sending: typing "50" sends 100 and
			// rewrites the text box.
			if (time < 100)
			{
				time = 100;
				TBox_AutoRespTime.Text="100";
				MessageBox.Show("The minimal response time is 100ms. The response time have been changed to 100ms!!");
			}
			ret =I8120PM.I8120PM_SetAutoRespTime(Globals.Main_Slot,time);
			Str=String.Format("Set Auto Response Error({0})",ret);
			if (ret != 0)
			{
				MessageBox.Show(Str);
				 return;
			}
			MessageBox.Show("Set Auto Response Time OK! \n You need to reset the firmware to make the change enable!!");

		}




		private void Btn_SetPMIDs_Click(object sender, System.EventArgs e)
		{
			int i;
			uint ret;
			byte PMIDCount;
			byte[] PMIDArray = new byte[45];
			// The limit is checked against the running tally before the scan, because the array
			// holds only 45 entries.
			if (New_PMIDCount >45 ) 
			{
				MessageBox.Show("You have selected more than 45 power meters. Please check again!!");
				return;
			}
			PMIDCount=0;
			// The scan collects checked row indices in ascending order. Checked rows 3 and 10 give
			// the array {3, 10} and a count of 2.
			for (i = 0; i < 256; i++)
			{
				if (ListView_PowerMeter.Items[i].Checked == true)
				{
					PMIDArray[PMIDCount] = (byte)(i);
					PMIDCount++;       
				}
			}

			ret = I8120PM.I8120PM_SetPMIDs(Globals.Main_Slot,PMIDCount,PMIDArray);
			if (ret != 0) 
			{
				MessageBox.Show(String.Format("Set Power Meter IDs Error ({0}",ret));
				return;
			}
			MessageBox.Show("Set New Power Meter OK! \n You need to reset the firmware to make the change enable!!");

		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// components is disposed only on an explicit Dispose, not during finalization.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CForm_Parameter));
			this.label6 = new System.Windows.Forms.Label();
			this.Label_SelectedCount = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.Btn_SetPMIDs = new System.Windows.Forms.Button();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.ListView_PowerMeter = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.Btn_SetAutoRespTime = new System.Windows.Forms.Button();
			this.ComboBox_BaudRate = new System.Windows.Forms.ComboBox();
			this.Btn_SetBaudRate = new System.Windows.Forms.Button();
			this.TBox_AutoRespTime = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.TBox_DLLVer = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.TBox_FirmwareVer = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// label6
			// 
			this.label6.Font = new System.Drawing.Font("Tahoma", 10F);
			this.label6.Location = new System.Drawing.Point(244, 228);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(37, 20);
			this.label6.TabIndex = 27;
			this.label6.Text = "ms";
			// 
			// Label_SelectedCount
			// 
			this.Label_SelectedCount.Font = new System.Drawing.Font("Tahoma", 10F);
			this.Label_SelectedCount.Location = new System.Drawing.Point(300, 30);
			this.Label_SelectedCount.Name = "Label_SelectedCount";
			this.Label_SelectedCount.Size = new System.Drawing.Size(146, 20);
			this.Label_SelectedCount.TabIndex = 29;
			this.Label_SelectedCount.Text = "( Meters )";
			// 
			// label5
			// 
			this.label5.Font = new System.Drawing.Font("Tahoma", 10F);
			this.label5.Location = new System.Drawing.Point(300, 8);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(146, 20);
			this.label5.TabIndex = 30;
			this.label5.Text = "Selected Power Meter";
			// 
			// Btn_SetPMIDs
			// 
			this.Btn_SetPMIDs.Font = new System.Drawing.Font("Tahoma", 10F);
			this.Btn_SetPMIDs.Location = new System.Drawing.Point(300, 339);
			this.Btn_SetPMIDs.Name = "Btn_SetPMIDs";
			this.Btn_SetPMIDs.Size = new System.Drawing.Size(130, 22);
			this.Btn_SetPMIDs.TabIndex = 37;
			this.Btn_SetPMIDs.Text = "Set Power Meter";
			this.Btn_SetPMIDs.Click += new System.EventHandler(this.Btn_SetPMIDs_Click);
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(29, 8);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(79, 75);
			this.pictureBox1.TabIndex = 38;
			this.pictureBox1.TabStop = false;
			// 
			// ListView_PowerMeter
			// 
			this.ListView_PowerMeter.CheckBoxes = true;
			this.ListView_PowerMeter.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
				this.columnHeader1});
			System.Windows.Forms.ListViewItem[] powerMeterItems = new System.Windows.Forms.ListViewItem[256];
			for (int id = 0; id < 256; id++)
			{
				powerMeterItems[id] = new System.Windows.Forms.ListViewItem(String.Format("ID = 0x{0:X2}", id));
				powerMeterItems[id].StateImageIndex = 0;
			}
			this.ListView_PowerMeter.Items.AddRange(powerMeterItems);
			this.ListView_PowerMeter.Location = new System.Drawing.Point(300, 50);
			this.ListView_PowerMeter.Name = "ListView_PowerMeter";
			this.ListView_PowerMeter.Size = new System.Drawing.Size(130, 283);
			this.ListView_PowerMeter.TabIndex = 36;
			this.ListView_PowerMeter.UseCompatibleStateImageBehavior = false;
			this.ListView_PowerMeter.View = System.Windows.Forms.View.Details;
			this.ListView_PowerMeter.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.ListView_PowerMeter_ItemCheck);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Power Meter";
			this.columnHeader1.Width = 105;
			// 
			// Btn_SetAutoRespTime
			// 
			this.Btn_SetAutoRespTime.Font = new System.Drawing.Font("Tahoma", 10F);
			this.Btn_SetAutoRespTime.Location = new System.Drawing.Point(157, 254);
			this.Btn_SetAutoRespTime.Name = "Btn_SetAutoRespTime";
			this.Btn_SetAutoRespTime.Size = new System.Drawing.Size(112, 23);
			this.Btn_SetAutoRespTime.TabIndex = 35;
			this.Btn_SetAutoRespTime.Text = "Set Time";
			this.Btn_SetAutoRespTime.Click += new System.EventHandler(this.Btn_SetAutoRespTime_Click);
			// 
			// ComboBox_BaudRate
			// 
			this.ComboBox_BaudRate.Font = new System.Drawing.Font("Tahoma", 10F);
			this.ComboBox_BaudRate.Items.AddRange(new object[] {
				"125K bps",
				"250K bps",
				"500K bps"});
			this.ComboBox_BaudRate.Location = new System.Drawing.Point(157, 154);
			this.ComboBox_BaudRate.Name = "ComboBox_BaudRate";
			this.ComboBox_BaudRate.Size = new System.Drawing.Size(112, 24);
			this.ComboBox_BaudRate.TabIndex = 34;
			// 
			// Btn_SetBaudRate
			// 
			this.Btn_SetBaudRate.Font = new System.Drawing.Font("Tahoma", 10F);
			this.Btn_SetBaudRate.Location = new System.Drawing.Point(157, 183);
			this.Btn_SetBaudRate.Name = "Btn_SetBaudRate";
			this.Btn_SetBaudRate.Size = new System.Drawing.Size(112, 23);
			this.Btn_SetBaudRate.TabIndex = 33;
			this.Btn_SetBaudRate.Text = "Set Baud Rate";
			this.Btn_SetBaudRate.Click += new System.EventHandler(this.Btn_SetBaudRate_Click);
			// 
			// TBox_AutoRespTime
			// 
			this.TBox_AutoRespTime.Font = new System.Drawing.Font("Tahoma", 10F);
			this.TBox_AutoRespTime.Location = new System.Drawing.Point(157, 225);
			this.TBox_AutoRespTime.Name = "TBox_AutoRespTime";
			this.TBox_AutoRespTime.Size = new System.Drawing.Size(81, 24);
			this.TBox_AutoRespTime.TabIndex = 32;
			this.TBox_AutoRespTime.Text = "textBox2";
			// 
			// label3
			// 
			this.label3.Font = new System.Drawing.Font("Tahoma", 10F);
			this.label3.Location = new System.Drawing.Point(9, 225);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(142, 20);
			this.label3.TabIndex = 39;
			this.label3.Text = "Auto Resp. Time(ms) : ";
			this.label3.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// label4
			// 
			this.label4.Font = new System.Drawing.Font("Tahoma", 10F);
			this.label4.Location = new System.Drawing.Point(29, 154);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(122, 20);
			this.label4.TabIndex = 40;
			this.label4.Text = "CAN Baud Rate : ";
			this.label4.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// TBox_DLLVer
			// 
			this.TBox_DLLVer.Font = new System.Drawing.Font("Tahoma", 10F);
			this.TBox_DLLVer.Location = new System.Drawing.Point(157, 125);
			this.TBox_DLLVer.Name = "TBox_DLLVer";
			this.TBox_DLLVer.Size = new System.Drawing.Size(112, 24);
			this.TBox_DLLVer.TabIndex = 31;
			this.TBox_DLLVer.Text = "textBox2";
			// 
			// label2
			// 
			this.label2.Font = new System.Drawing.Font("Tahoma", 10F);
			this.label2.Location = new System.Drawing.Point(29, 125);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(122, 20);
			this.label2.TabIndex = 41;
			this.label2.Text = "DLL Version : ";
			this.label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// TBox_FirmwareVer
			// 
			this.TBox_FirmwareVer.Font = new System.Drawing.Font("Tahoma", 10F);
			this.TBox_FirmwareVer.Location = new System.Drawing.Point(157, 96);
			this.TBox_FirmwareVer.Name = "TBox_FirmwareVer";
			this.TBox_FirmwareVer.Size = new System.Drawing.Size(112, 24);
			this.TBox_FirmwareVer.TabIndex = 28;
			this.TBox_FirmwareVer.Text = "textBox1";
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Tahoma", 10F);
			this.label1.Location = new System.Drawing.Point(29, 96);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(122, 20);
			this.label1.TabIndex = 42;
			this.label1.Text = "Firmware Version : ";
			this.label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// CForm_Parameter
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(454, 369);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.Label_SelectedCount);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.Btn_SetPMIDs);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.ListView_PowerMeter);
			this.Controls.Add(this.Btn_SetAutoRespTime);
			this.Controls.Add(this.ComboBox_BaudRate);
			this.Controls.Add(this.Btn_SetBaudRate);
			this.Controls.Add(this.TBox_AutoRespTime);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.TBox_DLLVer);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.TBox_FirmwareVer);
			this.Controls.Add(this.label1);
			this.Name = "CForm_Parameter";
			this.Text = "Form_Parameter";
			this.Activated += new System.EventHandler(this.CForm_Parameter_Activated);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

	}
}
