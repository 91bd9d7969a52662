namespace evmeTo
{
    partial class SettingHost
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
            this.NetCarList = new System.Windows.Forms.ListView();
            this.name = new System.Windows.Forms.ColumnHeader();
            this.address = new System.Windows.Forms.ColumnHeader();
            this.btnOk = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // NetCarList
            // 
            this.NetCarList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.NetCarList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.name,
            this.address});
            this.NetCarList.FullRowSelect = true;
            this.NetCarList.HideSelection = false;
            this.NetCarList.Location = new System.Drawing.Point(12, 12);
            this.NetCarList.MultiSelect = false;
            this.NetCarList.Name = "NetCarList";
            this.NetCarList.Size = new System.Drawing.Size(279, 222);
            this.NetCarList.TabIndex = 0;
            this.NetCarList.UseCompatibleStateImageBehavior = false;
            this.NetCarList.View = System.Windows.Forms.View.Details;
            this.NetCarList.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.NetCarList_DoubleClick);
            // 
            // name
            // 
            this.name.Text = "网卡名";
            // 
            // address
            // 
            this.address.Text = "网卡IP";
            this.address.Width = 214;
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.Location = new System.Drawing.Point(216, 240);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 1;
            this.btnOk.Text = "确定";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // SettingHost
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(304, 266);
            this.ControlBox = false;
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.NetCarList);
            this.Name = "SettingHost";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "设置网卡";
            this.Load += new System.EventHandler(this.SettingNetCard_Load);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.ListView NetCarList;
        private System.Windows.Forms.ColumnHeader name;
        private System.Windows.Forms.ColumnHeader address;
        private System.Windows.Forms.Button btnOk;
    }
}
