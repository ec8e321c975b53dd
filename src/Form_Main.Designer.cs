namespace PAC_CAN_Power_Meter_Utility_XPe
{
    partial class Form_Main
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form_Main));
            this.Button_AdvancedParameter = new System.Windows.Forms.Button();
            this.PBox_OFF = new System.Windows.Forms.PictureBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.TBox_CH4 = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.TBox_CH2 = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.TBox_CH3 = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.TBox_CH1 = new System.Windows.Forms.TextBox();
            this.Btn_Parameter = new System.Windows.Forms.Button();
            this.ListView_AllMeter = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.Btn_Stop = new System.Windows.Forms.Button();
            this.Btn_Start = new System.Windows.Forms.Button();
            this.Btn_ResetFirmware = new System.Windows.Forms.Button();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.Btn_Active = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.ComboBox_Slot = new System.Windows.Forms.ComboBox();
            this.PBox_ON = new System.Windows.Forms.PictureBox();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.timer_Status = new System.Windows.Forms.Timer(this.components);
            this.timer_PowerValue = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.PBox_OFF)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PBox_ON)).BeginInit();
            this.SuspendLayout();
            // 
            // Button_AdvancedParameter
            // 
            this.Button_AdvancedParameter.Font = new System.Drawing.Font("Tahoma", 10F);
            this.Button_AdvancedParameter.Location = new System.Drawing.Point(530, 11);
            this.Button_AdvancedParameter.Name = "Button_AdvancedParameter";
            this.Button_AdvancedParameter.Size = new System.Drawing.Size(86, 36);
            this.Button_AdvancedParameter.TabIndex = 71;
            this.Button_AdvancedParameter.Text = "Advanced";
            this.Button_AdvancedParameter.Click += new System.EventHandler(this.Button_AdvancedParameter_Click);
            // 
            // PBox_OFF
            // 
            this.PBox_OFF.Image = ((System.Drawing.Image)(resources.GetObject("PBox_OFF.Image")));
            this.PBox_OFF.Location = new System.Drawing.Point(549, 76);
            this.PBox_OFF.Name = "PBox_OFF";
            this.PBox_OFF.Size = new System.Drawing.Size(25, 23);
            this.PBox_OFF.TabIndex = 72;
            this.PBox_OFF.TabStop = false;
            // 
            // label6
            // 
            this.label6.Font = new System.Drawing.Font("Tahoma", 10F);
            this.label6.Location = new System.Drawing.Point(516, 53);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(106, 20);
            this.label6.TabIndex = 73;
            this.label6.Text = "CAN bus Status";
            // 
            // label4
            // 
            this.label4.BackColor = System.Drawing.Color.Chartreuse;
            this.label4.Font = new System.Drawing.Font("Tahoma", 10F);
            this.label4.Location = new System.Drawing.Point(333, 241);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(177, 20);
            this.label4.TabIndex = 74;
            this.label4.Text = "Channel 4";
            this.label4.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // TBox_CH4
            // 
            this.TBox_CH4.Font = new System.Drawing.Font("Tahoma", 10F);
            this.TBox_CH4.Location = new System.Drawing.Point(333, 264);
            this.TBox_CH4.Multiline = true;
            this.TBox_CH4.Name = "TBox_CH4";
            this.TBox_CH4.Size = new System.Drawing.Size(177, 154);
            this.TBox_CH4.TabIndex = 70;
            // 
            // label5
            // 
            this.label5.BackColor = System.Drawing.Color.Chartreuse;
            this.label5.Font = new System.Drawing.Font("Tahoma", 10F);
            this.label5.Location = new System.Drawing.Point(333, 53);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(177, 20);
            this.label5.TabIndex = 75;
            this.label5.Text = "Channel 2";
            this.label5.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // TBox_CH2
            // 
            this.TBox_CH2.Font = new System.Drawing.Font("Tahoma", 10F);
            this.TBox_CH2.Location = new System.Drawing.Point(333, 76);
            this.TBox_CH2.Multiline = true;
            this.TBox_CH2.Name = "TBox_CH2";
            this.TBox_CH2.Size = new System.Drawing.Size(177, 154);
            this.TBox_CH2.TabIndex = 69;
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.Chartreuse;
            this.label2.Font = new System.Drawing.Font("Tahoma", 10F);
            this.label2.Location = new System.Drawing.Point(139, 241);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(177, 20);
            this.label2.TabIndex = 76;
            this.label2.Text = "Channel 3";
            this.label2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // TBox_CH3
            // 
            this.TBox_CH3.Font = new System.Drawing.Font("Tahoma", 10F);
            this.TBox_CH3.Location = new System.Drawing.Point(139, 264);
            this.TBox_CH3.Multiline = true;
            this.TBox_CH3.Name = "TBox_CH3";
            this.TBox_CH3.Size = new System.Drawing.Size(177, 154);
            this.TBox_CH3.TabIndex = 68;
            // 
            // label3
            // 
            this.label3.BackColor = System.Drawing.Color.Chartreuse;
            this.label3.Font = new System.Drawing.Font("Tahoma", 10F);
            this.label3.Location = new System.Drawing.Point(139, 53);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(177, 20);
            this.label3.TabIndex = 77;
            this.label3.Text = "Channel 1";
            this.label3.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // TBox_CH1
            // 
            this.TBox_CH1.Font = new System.Drawing.Font("Tahoma", 10F);
            this.TBox_CH1.Location = new System.Drawing.Point(139, 76);
            this.TBox_CH1.Multiline = true;
            this.TBox_CH1.Name = "TBox_CH1";
            this.TBox_CH1.Size = new System.Drawing.Size(177, 154);
            this.TBox_CH1.TabIndex = 67;
            // 
            // Btn_Parameter
            // 
            this.Btn_Parameter.Font = new System.Drawing.Font("Tahoma", 10F);
            this.Btn_Parameter.Location = new System.Drawing.Point(438, 11);
            this.Btn_Parameter.Name = "Btn_Parameter";
            this.Btn_Parameter.Size = new System.Drawing.Size(86, 36);
            this.Btn_Parameter.TabIndex = 66;
            this.Btn_Parameter.Text = "Parameter";
            this.Btn_Parameter.Click += new System.EventHandler(this.Btn_Parameter_Click);
            // 
            // ListView_AllMeter
            // 
            this.ListView_AllMeter.BackColor = System.Drawing.Color.White;
            this.ListView_AllMeter.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this.ListView_AllMeter.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.ListView_AllMeter.ForeColor = System.Drawing.Color.Blue;
            this.ListView_AllMeter.Location = new System.Drawing.Point(7, 53);
            this.ListView_AllMeter.Name = "ListView_AllMeter";
            this.ListView_AllMeter.Size = new System.Drawing.Size(126, 365);
            this.ListView_AllMeter.SmallImageList = this.imageList1;
            this.ListView_AllMeter.TabIndex = 65;
            this.ListView_AllMeter.UseCompatibleStateImageBehavior = false;
            this.ListView_AllMeter.View = System.Windows.Forms.View.Details;
            this.ListView_AllMeter.SelectedIndexChanged += new System.EventHandler(this.ListView_AllMeter_SelectedIndexChanged);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Power Meter";
            this.columnHeader1.Width = 100;
            // 
            // Btn_Stop
            // 
            this.Btn_Stop.Font = new System.Drawing.Font("Tahoma", 10F);
            this.Btn_Stop.Location = new System.Drawing.Point(360, 11);
            this.Btn_Stop.Name = "Btn_Stop";
            this.Btn_Stop.Size = new System.Drawing.Size(72, 36);
            this.Btn_Stop.TabIndex = 64;
            this.Btn_Stop.Text = "Stop";
            this.Btn_Stop.Click += new System.EventHandler(this.Btn_Stop_Click);
            // 
            // Btn_Start
            // 
            this.Btn_Start.Font = new System.Drawing.Font("Tahoma", 10F);
            this.Btn_Start.Location = new System.Drawing.Point(283, 11);
            this.Btn_Start.Name = "Btn_Start";
            this.Btn_Start.Size = new System.Drawing.Size(71, 36);
            this.Btn_Start.TabIndex = 63;
            this.Btn_Start.Text = "Start";
            this.Btn_Start.Click += new System.EventHandler(this.Btn_Start_Click);
            // 
            // Btn_ResetFirmware
            // 
            this.Btn_ResetFirmware.Font = new System.Drawing.Font("Tahoma", 10F);
            this.Btn_ResetFirmware.Location = new System.Drawing.Point(206, 11);
            this.Btn_ResetFirmware.Name = "Btn_ResetFirmware";
            this.Btn_ResetFirmware.Size = new System.Drawing.Size(71, 36);
            this.Btn_ResetFirmware.TabIndex = 62;
            this.Btn_ResetFirmware.Text = "Reset";
            this.Btn_ResetFirmware.Click += new System.EventHandler(this.Btn_ResetFirmware_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(531, 342);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(71, 76);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 78;
            this.pictureBox1.TabStop = false;
            // 
            // Btn_Active
            // 
            this.Btn_Active.Font = new System.Drawing.Font("Tahoma", 10F);
            this.Btn_Active.Location = new System.Drawing.Point(129, 11);
            this.Btn_Active.Name = "Btn_Active";
            this.Btn_Active.Size = new System.Drawing.Size(71, 36);
            this.Btn_Active.TabIndex = 61;
            this.Btn_Active.Text = "Active";
            this.Btn_Active.Click += new System.EventHandler(this.Btn_Active_Click);
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Tahoma", 10F);
            this.label1.Location = new System.Drawing.Point(7, 21);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(68, 20);
            this.label1.TabIndex = 79;
            this.label1.Text = "Slot No.";
            // 
            // ComboBox_Slot
            // 
            this.ComboBox_Slot.Items.AddRange(new object[] {
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7",
            "8"});
            this.ComboBox_Slot.Location = new System.Drawing.Point(68, 21);
            this.ComboBox_Slot.Name = "ComboBox_Slot";
            this.ComboBox_Slot.Size = new System.Drawing.Size(55, 20);
            this.ComboBox_Slot.TabIndex = 60;
            this.ComboBox_Slot.SelectedValueChanged += new System.EventHandler(this.ComboBox_Slot_SelectedValueChanged);
            // 
            // PBox_ON
            // 
            this.PBox_ON.Image = ((System.Drawing.Image)(resources.GetObject("PBox_ON.Image")));
            this.PBox_ON.Location = new System.Drawing.Point(551, 76);
            this.PBox_ON.Name = "PBox_ON";
            this.PBox_ON.Size = new System.Drawing.Size(23, 23);
            this.PBox_ON.TabIndex = 80;
            this.PBox_ON.TabStop = false;
            this.PBox_ON.Visible = false;
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "Light_OFF.bmp");
            this.imageList1.Images.SetKeyName(1, "Light_ON.bmp");
            // 
            // timer_Status
            // 
            this.timer_Status.Interval = 500;
            this.timer_Status.Tick += new System.EventHandler(this.timer_Status_Tick);
            // 
            // timer_PowerValue
            // 
            this.timer_PowerValue.Interval = 500;
            this.timer_PowerValue.Tick += new System.EventHandler(this.timer_PowerValue_Tick);
            // 
            // Form_Main
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(628, 428);
            this.Controls.Add(this.ComboBox_Slot);
            this.Controls.Add(this.Button_AdvancedParameter);
            this.Controls.Add(this.PBox_OFF);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.TBox_CH4);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.TBox_CH2);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.TBox_CH3);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.TBox_CH1);
            this.Controls.Add(this.Btn_Parameter);
            this.Controls.Add(this.ListView_AllMeter);
            this.Controls.Add(this.Btn_Stop);
            this.Controls.Add(this.Btn_Start);
            this.Controls.Add(this.Btn_ResetFirmware);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.Btn_Active);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.PBox_ON);
            this.Name = "Form_Main";
            this.Text = "CAN Power Meter XPe v1.2";
            this.Load += new System.EventHandler(this.Form_Main_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Form_Main_FormClosed);
            ((System.ComponentModel.ISupportInitialize)(this.PBox_OFF)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PBox_ON)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button Button_AdvancedParameter;
        private System.Windows.Forms.PictureBox PBox_OFF;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox TBox_CH4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox TBox_CH2;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox TBox_CH3;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox TBox_CH1;
        private System.Windows.Forms.Button Btn_Parameter;
        private System.Windows.Forms.ListView ListView_AllMeter;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.Button Btn_Stop;
        private System.Windows.Forms.Button Btn_Start;
        private System.Windows.Forms.Button Btn_ResetFirmware;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Button Btn_Active;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox ComboBox_Slot;
        private System.Windows.Forms.PictureBox PBox_ON;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.Timer timer_Status;
        private System.Windows.Forms.Timer timer_PowerValue;
    }
}
