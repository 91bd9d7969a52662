using System.Windows.Forms;
namespace evmeTo
{
    partial class Box86Cfg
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
            this.rbKey1 = new System.Windows.Forms.RadioButton();
            this.rbKey2 = new System.Windows.Forms.RadioButton();
            this.rbKey3 = new System.Windows.Forms.RadioButton();
            this.rbKey4 = new System.Windows.Forms.RadioButton();
            this.rbKey5 = new System.Windows.Forms.RadioButton();
            this.rbKey6 = new System.Windows.Forms.RadioButton();
            this.BtnKeySet = new System.Windows.Forms.Button();
            this.BtnOK = new System.Windows.Forms.Button();
            this.BtnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // rbKey1
            // 
            this.rbKey1.AutoSize = true;
            this.rbKey1.Location = new System.Drawing.Point(22, 20);
            this.rbKey1.Name = "rbKey1";
            this.rbKey1.Size = new System.Drawing.Size(200, 16);
            this.rbKey1.TabIndex = 0;
            this.rbKey1.Text = "按键1";
            this.rbKey1.UseVisualStyleBackColor = true;
            this.rbKey1.CheckedChanged += new System.EventHandler(this.rbKey_CheckedChanged);
            // 
            // rbKey2
            // 
            this.rbKey2.AutoSize = true;
            this.rbKey2.Location = new System.Drawing.Point(22, 48);
            this.rbKey2.Name = "rbKey2";
            this.rbKey2.Size = new System.Drawing.Size(200, 16);
            this.rbKey2.TabIndex = 1;
            this.rbKey2.Text = "按键2";
            this.rbKey2.UseVisualStyleBackColor = true;
            this.rbKey2.CheckedChanged += new System.EventHandler(this.rbKey_CheckedChanged);
            // 
            // rbKey3
            // 
            this.rbKey3.AutoSize = true;
            this.rbKey3.Location = new System.Drawing.Point(22, 76);
            this.rbKey3.Name = "rbKey3";
            this.rbKey3.Size = new System.Drawing.Size(200, 16);
            this.rbKey3.TabIndex = 2;
            this.rbKey3.Text = "按键3";
            this.rbKey3.UseVisualStyleBackColor = true;
            this.rbKey3.CheckedChanged += new System.EventHandler(this.rbKey_CheckedChanged);
            // 
            // rbKey4
            // 
            this.rbKey4.AutoSize = true;
            this.rbKey4.Location = new System.Drawing.Point(22, 104);
            this.rbKey4.Name = "rbKey4";
            this.rbKey4.Size = new System.Drawing.Size(200, 16);
            this.rbKey4.TabIndex = 3;
            this.rbKey4.Text = "按键4";
            this.rbKey4.UseVisualStyleBackColor = true;
            this.rbKey4.CheckedChanged += new System.EventHandler(this.rbKey_CheckedChanged);
            // 
            // rbKey5
            // 
            this.rbKey5.AutoSize = true;
            this.rbKey5.Location = new System.Drawing.Point(22, 132);
            this.rbKey5.Name = "rbKey5";
            this.rbKey5.Size = new System.Drawing.Size(200, 16);
            this.rbKey5.TabIndex = 4;
            this.rbKey5.Text = "按键5";
            this.rbKey5.UseVisualStyleBackColor = true;
            this.rbKey5.CheckedChanged += new System.EventHandler(this.rbKey_CheckedChanged);
            // 
            // rbKey6
            // 
            this.rbKey6.AutoSize = true;
            this.rbKey6.Location = new System.Drawing.Point(22, 160);
            this.rbKey6.Name = "rbKey6";
            this.rbKey6.Size = new System.Drawing.Size(200, 16);
            this.rbKey6.TabIndex = 5;
            this.rbKey6.Text = "按键6";
            this.rbKey6.UseVisualStyleBackColor = true;
            this.rbKey6.CheckedChanged += new System.EventHandler(this.rbKey_CheckedChanged);
            // 
            // BtnKeySet
            // 
            this.BtnKeySet.Location = new System.Drawing.Point(22, 190);
            this.BtnKeySet.Name = "BtnKeySet";
            this.BtnKeySet.Size = new System.Drawing.Size(75, 23);
            this.BtnKeySet.TabIndex = 6;
            this.BtnKeySet.Text = "设置按键";
            this.BtnKeySet.UseVisualStyleBackColor = true;
            this.BtnKeySet.Click += new System.EventHandler(this.BtnKeySet_Click);
            // 
            // BtnOK
            // 
            this.BtnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.BtnOK.Location = new System.Drawing.Point(110, 190);
            this.BtnOK.Name = "BtnOK";
            this.BtnOK.Size = new System.Drawing.Size(64, 23);
            this.BtnOK.TabIndex = 7;
            this.BtnOK.Text = "确定";
            this.BtnOK.UseVisualStyleBackColor = true;
            // 
            // BtnCancel
            // 
            this.BtnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.BtnCancel.Location = new System.Drawing.Point(185, 190);
            this.BtnCancel.Name = "BtnCancel";
            this.BtnCancel.Size = new System.Drawing.Size(64, 23);
            this.BtnCancel.TabIndex = 8;
            this.BtnCancel.Text = "取消";
            this.BtnCancel.UseVisualStyleBackColor = true;
            // 
            // Box86Cfg
            // 
            this.AcceptButton = this.BtnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.BtnCancel;
            this.ClientSize = new System.Drawing.Size(270, 225);
            this.Controls.Add(this.BtnCancel);
            this.Controls.Add(this.BtnOK);
            this.Controls.Add(this.BtnKeySet);
            this.Controls.Add(this.rbKey1);
            this.Controls.Add(this.rbKey2);
            this.Controls.Add(this.rbKey3);
            this.Controls.Add(this.rbKey4);
            this.Controls.Add(this.rbKey5);
            this.Controls.Add(this.rbKey6);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Box86Cfg";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "86盒按键配置";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private RadioButton rbKey1;
        private RadioButton rbKey2;
        private RadioButton rbKey3;
        private RadioButton rbKey4;
        private RadioButton rbKey5;
        private RadioButton rbKey6;
        private Button BtnKeySet;
        private Button BtnOK;
        private Button BtnCancel;
    }
}
