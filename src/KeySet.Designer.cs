namespace evmeTo
{
    partial class KeySet
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.cBoxDevID = new System.Windows.Forms.ComboBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.cboxLineID = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.cBoxCtrlType = new System.Windows.Forms.ComboBox();
            this.tbParam = new System.Windows.Forms.NumericUpDown();
            this.btnCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.tbParam)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(22, 25);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(77, 12);
            this.label1.TabIndex = 1;
            this.label1.Text = "物联设备号：";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(22, 123);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(65, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "开关延时：";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(22, 157);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(0, 12);
            this.label3.TabIndex = 4;
            // 
            // cBoxDevID
            // 
            this.cBoxDevID.FormattingEnabled = true;
            this.cBoxDevID.Location = new System.Drawing.Point(116, 25);
            this.cBoxDevID.Name = "cBoxDevID";
            this.cBoxDevID.Size = new System.Drawing.Size(121, 20);
            this.cBoxDevID.TabIndex = 5;
            this.cBoxDevID.SelectedIndexChanged += new System.EventHandler(this.cBoxDevID_SelectedIndexChanged);
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(173, 209);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(64, 23);
            this.btnOk.TabIndex = 6;
            this.btnOk.Text = "保存配置";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(22, 166);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(53, 12);
            this.label4.TabIndex = 7;
            this.label4.Text = "线路编号";
            // 
            // cboxLineID
            // 
            this.cboxLineID.FormattingEnabled = true;
            this.cboxLineID.Items.AddRange(new object[] {
            "线路1"});
            this.cboxLineID.Location = new System.Drawing.Point(116, 163);
            this.cboxLineID.Name = "cboxLineID";
            this.cboxLineID.Size = new System.Drawing.Size(121, 20);
            this.cboxLineID.TabIndex = 8;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(22, 75);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(65, 12);
            this.label5.TabIndex = 9;
            this.label5.Text = "控制类型：";
            // 
            // cBoxCtrlType
            // 
            this.cBoxCtrlType.FormattingEnabled = true;
            this.cBoxCtrlType.Items.AddRange(new object[] {
            "电源",
            "窗帘开",
            "窗帘关",
            "空调"});
            this.cBoxCtrlType.Location = new System.Drawing.Point(116, 72);
            this.cBoxCtrlType.Name = "cBoxCtrlType";
            this.cBoxCtrlType.Size = new System.Drawing.Size(121, 20);
            this.cBoxCtrlType.TabIndex = 10;
            this.cBoxCtrlType.SelectedIndexChanged += new System.EventHandler(this.CtrlType_SelectedIndexChanged);
            // 
            // tbParam
            // 
            this.tbParam.Location = new System.Drawing.Point(116, 121);
            this.tbParam.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.tbParam.Name = "tbParam";
            this.tbParam.Size = new System.Drawing.Size(120, 21);
            this.tbParam.TabIndex = 11;
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(88, 209);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(64, 23);
            this.btnCancel.TabIndex = 12;
            this.btnCancel.Text = "删除按键";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // KeySet
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ClientSize = new System.Drawing.Size(278, 244);
            this.ControlBox = false;
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.tbParam);
            this.Controls.Add(this.cBoxCtrlType);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.cboxLineID);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.cBoxDevID);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximumSize = new System.Drawing.Size(294, 283);
            this.MinimumSize = new System.Drawing.Size(294, 283);
            this.Name = "KeySet";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "请设置按键属性";
            ((System.ComponentModel.ISupportInitialize)(this.tbParam)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        public System.Windows.Forms.ComboBox cBoxDevID;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Label label4;
        public System.Windows.Forms.ComboBox cboxLineID;
        private System.Windows.Forms.Label label5;
        public System.Windows.Forms.ComboBox cBoxCtrlType;
        public System.Windows.Forms.NumericUpDown tbParam;
        private System.Windows.Forms.Button btnCancel;
    }
}
