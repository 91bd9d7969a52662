/*
 * Dialog that lists hosts by name and address and preselects the one whose address equals the
 * address passed in; the chosen address is returned in hostAddress.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace evmeTo
{
    public partial class SettingHost : Form
    {
        public SettingHost(ArrayList hosts, string hostaddress)
        {
            InitializeComponent();

            foreach (HostInfo host in hosts)
            {
                ListViewItem lvi = new ListViewItem();

                lvi.SubItems[0].Text = host.name;
                lvi.SubItems.Add(host.address);
                // The preselection needs an exact text match of the address.
                if (host.address == hostaddress)
                {
                    lvi.Selected = true;
                }

                NetCarList.Items.Add(lvi);
            }
            this.hostAddress = hostaddress;
        }

        private void SettingNetCard_Load(object sender, EventArgs e)
        {
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            if (NetCarList.SelectedItems.Count > 0)
            {
                // The address is read from the second column; with nothing selected, hostAddress
                // keeps the constructor's value.
                this.hostAddress = NetCarList.SelectedItems[0].SubItems[1].Text;
            }
            this.DialogResult = DialogResult.OK;
        }

        
        public string hostAddress;

        /// <summary>
        /// Double-clicking a row acts like pressing OK.
        /// </summary>
        private void NetCarList_DoubleClick(object sender, MouseEventArgs e)
        {
            btnOk_Click(btnOk, EventArgs.Empty);
        }

    }
}
