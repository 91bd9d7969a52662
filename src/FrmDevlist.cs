/*
 * Dialog that shows a supplied device list read-only. The parameterless constructor instead lets
 * the user type entries, and OK collects the lines that are exactly 34 characters after trimming
 * into Devs.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace evmeTo
{
    public partial class FrmDevlist : Form
    {
        public ArrayList Devs;
        public FrmDevlist(ArrayList DevList)
        {
            InitializeComponent();
            Devs = DevList;
        }

        public FrmDevlist()
        {
            InitializeComponent();
            // Editing mode unlocks the text box and shows the OK button that the designer hides.
            tBoxDevList.ReadOnly = false;
            Btn_OK.Visible = true;
        }

        private void FrmDevlist_Load(object sender, EventArgs e)
        {
            tBoxDevList.Clear();
            if (Devs != null)
            {
                // Each element is cast to string, so a non-string entry throws here.
                foreach (string dev in Devs)
                {
                    tBoxDevList.AppendText(dev + "\r\n");
                }
            }
        }


        private void BtnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void Btn_btnOk_Click(object sender, EventArgs e)
        {
           // Splitting on both CR and LF leaves empty strings between "\r\n" pairs; the length
           // check drops them.
           string[] str = tBoxDevList.Text.Split(new char[]{'\n', '\r'});
           Devs = new ArrayList();
           foreach (string s in str)
           {
               // Lines of any other length are discarded silently.
               if (s.Trim().Length == 34)
               {
                   Devs.Add(s.Trim());
               }
           }
            Close();
        }

    }
}
