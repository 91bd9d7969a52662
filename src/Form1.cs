/*
 * Loads gateway lines from an optional file, lists them, and opens dialogs on them. Devs is the
 * single source the list view is rebuilt from, so any change to it must be followed by
 * UpdateDevList. hostAddress starts as the first IPv4 address found on any network interface, and
 * it changes only when SettingHost returns OK. The firmware dialog receives a DeviceStatus built
 * from the selected line.
 */
using System;
using System.Collections;
using System.IO;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Windows.Forms;

namespace evmeTo
{
    /// <summary>
    /// Main window: the gateways as text lines (10-character device ID, spaces, IPv4 address; 34
    /// characters after trimming), and the dialogs that list, edit and open them.
    /// </summary>
    public partial class Form1 : Form
    {
        public ArrayList Devs = new ArrayList();
        public string hostAddress;

        public Form1(string FileName)
        {
            InitializeComponent();
            if (FileName != null)
            {
                foreach (string s in File.ReadAllLines(FileName))
                {
                    // Lines of any other trimmed length are dropped without notice. Kept lines are
                    // stored trimmed, so Substring(10) later starts at the separating spaces.
                    if (s.Trim().Length == 34)
                    {
                        Devs.Add(s.Trim());
                    }
                }
            }
            ArrayList hosts = GetHosts();
            if (hosts.Count > 0)
            {
                // With no IPv4 address, hostAddress stays null and the label shows empty text.
                hostAddress = (hosts[0] as HostInfo).address;
            }
            lblHost.Text = hostAddress;
            UpdateDevList();
        }

        private static ArrayList GetHosts()
        {
            ArrayList hosts = new ArrayList();
            foreach (NetworkInterface card in NetworkInterface.GetAllNetworkInterfaces())
            {
                foreach (UnicastIPAddressInformation ip in card.GetIPProperties().UnicastAddresses)
                {
                    if (ip.Address.AddressFamily == AddressFamily.InterNetwork)
                    {
                        hosts.Add(new HostInfo { name = card.Name, address = ip.Address.ToString() });
                    }
                }
            }
            return hosts;
        }

        private void UpdateDevList()
        {
            DevList.Items.Clear();
            foreach (string dev in Devs)
            {
                // The first 10 characters are the device ID. The rest, trimmed of its spaces, is
                // the address.
                ListViewItem item = new ListViewItem(dev.Substring(0, 10));
                item.SubItems.Add(dev.Substring(10).Trim());
                DevList.Items.Add(item);
            }
        }

        private void BtnDevList_Click(object sender, EventArgs e)
        {
            new FrmDevlist(Devs).ShowDialog(this);
        }

        private void BtnEditList_Click(object sender, EventArgs e)
        {
            FrmDevlist frm = new FrmDevlist();
            frm.Devs = Devs;
            if (frm.ShowDialog(this) == DialogResult.OK)
            {
                // The list view is rebuilt only on OK. On any other result, Devs keeps the
                // reference it had.
                Devs = frm.Devs;
                UpdateDevList();
            }
        }

        private void BtnHost_Click(object sender, EventArgs e)
        {
            SettingHost frm = new SettingHost(GetHosts(), hostAddress);
            if (frm.ShowDialog(this) == DialogResult.OK)
            {
                hostAddress = frm.hostAddress;
                lblHost.Text = hostAddress;
            }
        }

        private void BtnFirmware_Click(object sender, EventArgs e)
        {
            if (DevList.SelectedItems.Count == 0)
            {
                return;
            }
            // The selected item's Index equals its position in Devs, because UpdateDevList adds
            // one item per entry in order and the view allows one selection.
            string dev = Devs[DevList.SelectedItems[0].Index] as string;
            DeviceStatus device = new DeviceStatus();
            device.DeviceID = dev.Substring(0, 10);
            device.DeviceName = device.DeviceID;
            device.IpAddress = dev.Substring(10).Trim();
            new FrmDeviceFw(device).ShowDialog(this);
        }
    }
}
