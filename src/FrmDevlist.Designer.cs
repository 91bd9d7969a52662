namespace evmeTo
{
    partial class FrmDevlist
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
            this.tBoxDevList = new System.Windows.Forms.TextBox();
            this.BtnCancel = new System.Windows.Forms.Button();
            this.Btn_OK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // tBoxDevList
            // 
            this.tBoxDevList.Font = new System.Drawing.Font("NSimSun", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tBoxDevList.Location = new System.Drawing.Point(12, 12);
            this.tBoxDevList.Multiline = true;
            this.tBoxDevList.Name = "tBoxDevList";
            this.tBoxDevList.ReadOnly = true;
            this.tBoxDevList.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tBoxDevList.Size = new System.Drawing.Size(329, 321);
            this.tBoxDevList.TabIndex = 0;
            // 
            // BtnCancel
            // 
            this.BtnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.BtnCancel.Location = new System.Drawing.Point(358, 309);
            this.BtnCancel.Name = "BtnCancel";
            this.BtnCancel.Size = new System.Drawing.Size(57, 23);
            this.BtnCancel.TabIndex = 1;
            this.BtnCancel.Text = "返回";
            this.BtnCancel.UseVisualStyleBackColor = true;
            this.BtnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
            // 
            // Btn_OK
            // 
            this.Btn_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Btn_OK.Location = new System.Drawing.Point(358, 269);
            this.Btn_OK.Name = "Btn_OK";
            this.Btn_OK.Size = new System.Drawing.Size(57, 23);
            this.Btn_OK.TabIndex = 2;
            this.Btn_OK.Text = "确定";
            this.Btn_OK.UseVisualStyleBackColor = true;
            this.Btn_OK.Visible = false;
            this.Btn_OK.Click += new System.EventHandler(this.Btn_btnOk_Click);
            // 
            // FrmDevlist
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(430, 345);
            this.Controls.Add(this.Btn_OK);
            this.Controls.Add(this.BtnCancel);
            this.Controls.Add(this.tBoxDevList);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmDevlist";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "设备列表";
            this.Load += new System.EventHandler(this.FrmDevlist_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.TextBox tBoxDevList;
        private System.Windows.Forms.Button BtnCancel;
        private System.Windows.Forms.Button Btn_OK;
    }
}
