using System.Windows.Forms;
namespace evmeTo
{
    partial class Form1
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
            this.DevList = new System.Windows.Forms.ListView();
            this.ColID = new System.Windows.Forms.ColumnHeader();
            this.ColIP = new System.Windows.Forms.ColumnHeader();
            this.BtnDevList = new System.Windows.Forms.Button();
            this.BtnEditList = new System.Windows.Forms.Button();
            this.BtnHost = new System.Windows.Forms.Button();
            this.BtnFirmware = new System.Windows.Forms.Button();
            this.lblHost = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // DevList
            // 
            this.DevList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.ColID,
            this.ColIP});
            this.DevList.FullRowSelect = true;
            this.DevList.HideSelection = false;
            this.DevList.Location = new System.Drawing.Point(12, 12);
            this.DevList.MultiSelect = false;
            this.DevList.Name = "DevList";
            this.DevList.Size = new System.Drawing.Size(329, 280);
            this.DevList.TabIndex = 0;
            this.DevList.UseCompatibleStateImageBehavior = false;
            this.DevList.View = System.Windows.Forms.View.Details;
            this.DevList.DoubleClick += new System.EventHandler(this.BtnFirmware_Click);
            // 
            // ColID
            // 
            this.ColID.Text = "设备ID";
            this.ColID.Width = 120;
            // 
            // ColIP
            // 
            this.ColIP.Text = "IP地址";
            this.ColIP.Width = 180;
            // 
            // BtnDevList
            // 
            this.BtnDevList.Location = new System.Drawing.Point(358, 12);
            this.BtnDevList.Name = "BtnDevList";
            this.BtnDevList.Size = new System.Drawing.Size(75, 23);
            this.BtnDevList.TabIndex = 1;
            this.BtnDevList.Text = "设备列表";
            this.BtnDevList.UseVisualStyleBackColor = true;
            this.BtnDevList.Click += new System.EventHandler(this.BtnDevList_Click);
            // 
            // BtnEditList
            // 
            this.BtnEditList.Location = new System.Drawing.Point(358, 45);
            this.BtnEditList.Name = "BtnEditList";
            this.BtnEditList.Size = new System.Drawing.Size(75, 23);
            this.BtnEditList.TabIndex = 2;
            this.BtnEditList.Text = "编辑列表";
            this.BtnEditList.UseVisualStyleBackColor = true;
            this.BtnEditList.Click += new System.EventHandler(this.BtnEditList_Click);
            // 
            // BtnHost
            // 
            this.BtnHost.Location = new System.Drawing.Point(358, 78);
            this.BtnHost.Name = "BtnHost";
            this.BtnHost.Size = new System.Drawing.Size(75, 23);
            this.BtnHost.TabIndex = 3;
            this.BtnHost.Text = "网卡设置";
            this.BtnHost.UseVisualStyleBackColor = true;
            this.BtnHost.Click += new System.EventHandler(this.BtnHost_Click);
            // 
            // BtnFirmware
            // 
            this.BtnFirmware.Location = new System.Drawing.Point(358, 111);
            this.BtnFirmware.Name = "BtnFirmware";
            this.BtnFirmware.Size = new System.Drawing.Size(75, 23);
            this.BtnFirmware.TabIndex = 4;
            this.BtnFirmware.Text = "固件升级";
            this.BtnFirmware.UseVisualStyleBackColor = true;
            this.BtnFirmware.Click += new System.EventHandler(this.BtnFirmware_Click);
            // 
            // lblHost
            // 
            this.lblHost.AutoSize = true;
            this.lblHost.Location = new System.Drawing.Point(12, 300);
            this.lblHost.Name = "lblHost";
            this.lblHost.Size = new System.Drawing.Size(0, 13);
            this.lblHost.TabIndex = 5;
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(445, 322);
            this.Controls.Add(this.lblHost);
            this.Controls.Add(this.BtnFirmware);
            this.Controls.Add(this.BtnHost);
            this.Controls.Add(this.BtnEditList);
            this.Controls.Add(this.BtnDevList);
            this.Controls.Add(this.DevList);
            this.Name = "Form1";
            this.Text = "evmeTo";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private ListView DevList;
        private ColumnHeader ColID;
        private ColumnHeader ColIP;
        private Button BtnDevList;
        private Button BtnEditList;
        private Button BtnHost;
        private Button BtnFirmware;
        private Label lblHost;
    }
}
