/*
 * Lists a host's sub-devices with their current and available firmware versions, checks a
 * multi-image upgrade file, and runs manual or one-click upgrades plus per-device IR, power,
 * curtain and 86-box controls. Every connection is a DevConnect built for one sub-device id; its
 * MessageSend events are moved onto the UI thread by OnDevConnMsg and handled by Message, which
 * updates the UI by connection state and advances the one-click cycle. Several fields are shared
 * across handlers: DevConn (null means not connected), RfDevId, ConnectedItem, FileDescList and
 * AutoDownloadState. A file must pass CheckUpgradeFile before FindMatchedFirmware can return any
 * descriptor.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace evmeTo
{
    public partial class FrmDeviceFw : Form
    {
        /// <summary>
        /// The host passed in; each DevConnect is built from it, and it supplies the title name and
        /// the DeviceID used as the config key.
        /// </summary>
        private DeviceStatus Device;
        /// <summary>
        /// Row of the sub-device currently connected. UpdateSubDevVer sets it and the Idle branch
        /// of Message clears it. The one-click cycle reads its Index to find the next earlier row.
        /// </summary>
        private ListViewItem ConnectedItem;

        /// <summary>
        /// Descriptors from the last file that passed CheckUpgradeFile. While it is null,
        /// FindMatchedFirmware returns null and the available-version column stays empty.
        /// </summary>
        private ArrayList FileDescList;

        /// <summary>
        /// One-click upgrade cycle. Connecting becomes DownLoading when Connected arrives.
        /// DownLoading becomes Disconnecting on DownComplete. On Idle from Disconnecting, the next
        /// earlier row is tried, or the state drops to Idle.
        /// </summary>
        private int AutoDownloadState;
        private const int AutoDownloadState_Idle = 0;
        private const int AutoDownloadState_Connecting = 1;
        private const int AutoDownloadState_DownLoading = 2;
        private const int AutoDownloadState_WaitRsp = 3;
        private const int AutoDownloadState_Disconnecting = 4;

        /// <summary>
        /// Firmware types used for the host row; FindMatchedFirmware uses Host_Fw_Type unless the
        /// system-upgrade box is ticked.
        /// </summary>
        public const byte Fw_Type_Host_NC = 0x51;       //空调面板、601主机的屏幕型号
        public const byte Fw_Type_Host_BC01 = 0xa3;     //601主机的无屏型号
        public const byte Fw_Type_Host_BW801 = 0xa2;
        private byte Host_Fw_Type;

        /// <summary>
        /// RfDev entries read from DevConn at load. cBoxDevID lists them in the same order when the
        /// device type is index 2, and BtnConnect maps list index n to sub-device id n + 2.
        /// </summary>
        private ArrayList RfDevList;
        private byte RfDevSubType;

        /// <summary>
        /// Only stores its arguments; no connection is made until the Load handler runs.
        /// </summary>
        public FrmDeviceFw(DeviceStatus DevStatus, byte fwtpye = Fw_Type_Host_NC)
        {
            Device = DevStatus;         
            Host_Fw_Type = fwtpye;
            InitializeComponent();
        }

        /// <summary>
        /// Toggles the manual-connect controls together. Load enables them only when QueryDevOnline
        /// returns false; otherwise the State_QueryComplete branch of Message enables them.
        /// </summary>
        private void UpdateManuConnectEnable(bool state)
        {
            this.cBoxDevType.Enabled = state;
            this.cBoxDevID.Enabled = state; 
            this.cBoxCfg.Enabled = state;
            this.BtnConnect.Enabled = state;
        }

        /// <summary>
        /// Key for AppConfig lookups. DeviceId is set once at load, while RfId and Type are
        /// overwritten before each curtain-delay or 86-box use.
        /// </summary>
        private ConfigkeyInfo ConfKeyInfo;

        /// <summary>
        /// Setting the type index fires cBoxDevType_SelectedIndexChanged before RfDevList is read,
        /// which is harmless because index 0 does not touch the list. The DevConnect built here
        /// uses RfDevId, which is still 0xff, and RF type 0xff.
        /// </summary>
        private void FrmDeviceFw_Load(object sender, EventArgs e)
        {
            cBoxDevType.SelectedIndex = 0;
            LbDevName.Text = Device.DeviceName;

            ConfKeyInfo = new ConfigkeyInfo();
            ConfKeyInfo.DeviceId = Device.DeviceID;

            DevConn = new DevConnect(Device, RfDevId, 0xff);
            DevConn.MessageSend += OnDevConnMsg;

            DevConn.UpdateRfList();
            RfDevList = DevConn.RfDevList;
            // When this returns true, the manual controls stay disabled; the State_QueryComplete
            // message later fills DeviceList from this DevConn's SubDevList and enables them.
            if (DevConn.QueryDevOnline() == true)       
                return;

            UpdateManuConnectEnable(true);
            return;
        }

        /// <summary>
        /// Acts only for the controller type (index 2), where the RF-type box is shown. A stored
        /// RfDev type below the box's item count (0, 1 or 2) is selected and locked. 0xff or a
        /// larger value selects index 0 and leaves the box editable. Example: type 2 selects the
        /// third RF type and disables the box. Setting cBoxRfType.SelectedIndex fires
        /// cBoxRfType_SelectedIndexChanged only when the index actually changes.
        /// </summary>
        private void cBoxDevID_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cBoxDevType.SelectedIndex == 2)  //是遥控器遥控
            {
                cBoxRfType.Visible = true;
                // Relies on cBoxDevID holding the RfDevList names in list order, as filled by case
                // 2 of cBoxDevType_SelectedIndexChanged.
                byte RfType = (RfDevList[cBoxDevID.SelectedIndex] as RfDev).type;
                if (RfType != 0xff)
                {
                    if (RfType < cBoxRfType.Items.Count)
                    {
                        cBoxRfType.SelectedIndex = RfType;
                        cBoxRfType.Enabled = false;
                    }
                    else
                    {
                        cBoxRfType.SelectedIndex = 0;
                        cBoxRfType.Enabled = true;
                    }
                }
                else
                {
                    cBoxRfType.SelectedIndex = 0;
                    cBoxRfType.Enabled = true;
                }
            }
            else
                cBoxRfType.Visible = false;
        }

        /// <summary>
        /// Refills the ID box for the chosen device type. Types with a single device get one blank,
        /// disabled entry. Cases 3 and 6 offer two fixed entries whose index BtnConnect adds to
        /// 0x80 or 0xFC. Setting SelectedIndex here fires cBoxDevID_SelectedIndexChanged, which
        /// shows or hides the RF-type box.
        /// </summary>
        private void cBoxDevType_SelectedIndexChanged(object sender, EventArgs e)
        {
            switch (cBoxDevType.SelectedIndex)
            {
                case 0:
                    cBoxDevID.Items.Clear();
                    cBoxDevID.Items.Add("");
                    cBoxDevID.SelectedIndex = 0;
                    cBoxDevID.Enabled = false;
                    break;
                case 1:
                    cBoxDevID.Items.Clear();
                    cBoxDevID.Items.Add("");
                    cBoxDevID.SelectedIndex = 0;
                    cBoxDevID.Enabled = false;
                    break;
                case 2:
                    cBoxDevID.Items.Clear(); 
                    // One entry per RfDev in list order. With an empty list nothing is selected,
                    // and BtnConnect returns early because SelectedIndex is -1.
                    foreach (RfDev item in RfDevList)
                    {
                        cBoxDevID.Items.AddRange(new object[] { item.name });
                    }
                    if (cBoxDevID.Items.Count > 0)
                        cBoxDevID.SelectedIndex = 0;
                    cBoxDevID.Enabled = true;
                    break;
                case 3:
                    cBoxDevID.Items.Clear();
                    cBoxDevID.Items.AddRange(new object[] { "无线电子钟1", "无线电子钟2" });
                    cBoxDevID.SelectedIndex = 0;
                    cBoxDevID.Enabled = true;
                    break;
                case 4:
                    cBoxDevID.Items.Clear();
                    cBoxDevID.Items.Add("");
                    cBoxDevID.SelectedIndex = 0;
                    cBoxDevID.Enabled = false;
                    break;
                case 5:
                    cBoxDevID.Items.Clear();
                    cBoxDevID.Items.Add("");
                    cBoxDevID.SelectedIndex = 0;
                    cBoxDevID.Enabled = false;
                    break;
                case 6:
                    cBoxDevID.Items.Clear();
                    cBoxDevID.Items.AddRange(new object[] { "无线麦克风1", "无线麦克风2" });
                    cBoxDevID.SelectedIndex = 0;
                    cBoxDevID.Enabled = true;
                    break;
            }
        }

        /// <summary>
        /// Maps a SubDevID to its display label. 0xfe is the host, 0 the panel, 128 or 129 the
        /// clock, 250 the decoder, 251 the charging pile, and 252 or 253 the microphone. Ids 2 to
        /// 15 are looked up by id in RfDevList. Any other id, or a controller id not in the list,
        /// yields null, so the name cell shows empty.
        /// </summary>
        private string GetDevName(DevOnlineState SubDev)
        {
            if (SubDev.SubDevID == 0xfe)
            {
                return "主机";
            }
            else if (SubDev.SubDevID == 0)
            {
                return "控制面板";
            }
            else if ((SubDev.SubDevID == 128) || (SubDev.SubDevID == 129))
                return "无线电子钟";
            else if (SubDev.SubDevID == 250)
                return "解码板";
            else if (SubDev.SubDevID == 251)
                return "无线麦克风充电桩";
            else if ((SubDev.SubDevID == 252) || (SubDev.SubDevID == 253))
                return "无线麦克风";
            else if ((SubDev.SubDevID >= 2) && (SubDev.SubDevID <= 15))
            {
                foreach (RfDev item in RfDevList)
                {
                    if (item.id == SubDev.SubDevID)
                        return item.name;
                }
            }
            return null;
        }

        /// <summary>
        /// Builds one checked row with three cells: name, current version and the version available
        /// in the loaded file. The third cell's Tag holds the matched FileDescriptor, or null when
        /// none matches.
        /// </summary>
        private ListViewItem AddSubDev(DevOnlineState SubDev)
        {
            ListViewItem TreeItem = new ListViewItem();
            TreeItem.Tag = SubDev;

            TreeItem.SubItems[0].Text = GetDevName(SubDev);

            ListViewItem.ListViewSubItem SubItem = new ListViewItem.ListViewSubItem();
    
            uint Ver = SubDev.AppVersion;
            if (SubDev.SubDevID != 0xfe)
            {
                // For non-host devices a low AppType nibble of 0 marks the running image as IAP;
                // the host is always shown as APP.
                SubItem.Text = (SubDev.AppType & 0x0f) == 0 ? "IAP " : "APP ";
            }
            else
            {
                SubItem.Text = "APP ";
            }
            // Version layout is top byte, next byte, then low 16 bits. Example: 0x01020003 becomes
            // "1.2.3", and bits 16-23 of 0x0A0B0C0D give 11.
            SubItem.Text += ((Ver & 0xff000000)>>24).ToString() + "." + ((Ver & 0xff0000) >> 16).ToString() + "." + ((Ver & 0xffff)).ToString();
            TreeItem.SubItems.Add(SubItem);

            SubItem = new ListViewItem.ListViewSubItem();
            TreeItem.SubItems.Add(SubItem);

            DeviceList.Items.Add(TreeItem);
            // Rows start checked, so the one-click upgrade includes every listed device unless the
            // user unticks it.
            TreeItem.Checked = true;        //默认选中

            // Matching uses the row's Tag, which is already set, so a file loaded before the query
            // also fills the available-version cell.
            FileDescriptor fpfile = FindMatchedFirmware(TreeItem);

            if (fpfile == null)
            {
                TreeItem.SubItems[2].Text = null;
                TreeItem.SubItems[2].Tag = null;
            }
            else
            {
                Ver = fpfile.Version;
                TreeItem.SubItems[2].Text = ((Ver & 0xff000000) >> 24).ToString() + "." + ((Ver & 0xff0000) >> 16).ToString() + "." + ((Ver & 0xffff)).ToString();
                     TreeItem.SubItems[2].Tag = fpfile;
            }
            return TreeItem;
        }
        
        /// <summary>
        /// Called from the Connected branch with the reported AppType and version. It finds the row
        /// for RfDevId, or creates one with a label built from the id. Example: id 129 becomes
        /// clock number 2, and 253 becomes microphone number 2. The version cell is rewritten only
        /// when version or AppType changed, and ConnectedItem ends up pointing at this row.
        /// </summary>
        private void UpdateSubDevVer(byte AppType, uint Val, byte Fwtype = 0)
        {
            DevOnlineState DevState = null;
            ListViewItem Item = null;

            foreach (ListViewItem TreeItem in DeviceList.Items)
            {
                // Every row's Tag is a DevOnlineState, because AddSubDev is the only place rows
                // are created.
                if (((DevOnlineState)TreeItem.Tag).SubDevID == RfDevId)
                {
                    Item = TreeItem;
                    DevState = (DevOnlineState)TreeItem.Tag;    
                    break;
                }       
            }

            if (DevState == null)
            {
                DevState = new DevOnlineState(RfDevId, Fwtype);
                Item = AddSubDev(DevState);

                if ((DevState.SubDevID == 128) || (DevState.SubDevID == 129))
                    Item.SubItems[0].Text = "无线电子钟" + (DevState.SubDevID - 127).ToString();
                else if ((DevState.SubDevID >= 2) && (DevState.SubDevID <= 15))
                    Item.SubItems[0].Text = (RfDevList[cBoxDevID.SelectedIndex] as RfDev).name;
                else if ((DevState.SubDevID == 252) || (DevState.SubDevID == 253))
                    Item.SubItems[0].Text = "无线麦克风" + (DevState.SubDevID - 251).ToString();
            }
            else
            {
                // A zero Fwtype means none was reported, so the stored type is kept.
                if ((Fwtype > 0) && (DevState.FwType!=Fwtype))
                {
                    DevState.FwType = Fwtype;
                }
            }

            if ((DevState.AppVersion != Val) || (DevState.AppType != AppType))
            {
                if (DevState.SubDevID != 0xfe)
                    Item.SubItems[1].Text = ((AppType & 0x0f) == 0) ? "IAP " : "APP ";
                else
                    Item.SubItems[1].Text = "APP";
                Item.SubItems[1].Text += ((Val & 0xff000000) >> 24).ToString() + "." + ((Val & 0xff0000) >> 16).ToString() + "." + ((Val & 0xffff)).ToString();
                DevState.AppType = AppType;
                DevState.AppVersion = Val;
            }
            // For ids below 128 the platform comes from AppType's high nibble. Example: AppType
            // 0x21 gives nibble 2, so Platform becomes 0xa3, while low nibble 1 shows APP. Nibbles
            // above 4 leave Platform unchanged.
            if (DevState.SubDevID < 128)        //小于128的没有返回平台编号采用型号方式
            {
                switch ((AppType >> 4) & 0x0f)
                {
                    case 0: DevState.Platform = 0xa1; break;     //android
                    case 1: DevState.Platform = 0xa0; break;     //IOS 
                    case 2: DevState.Platform = 0xa3; break;     //BC01
                    case 3: DevState.Platform = 0xa2; break;     //BW801
                    case 4: DevState.Platform = 0xa4; break;     //AC01V2
                }
                // The Connected branch of Message sets cBoxSystem again right after this call, so
                // its value there is what finally applies.
                cBoxSystem.Enabled = false;
            }
            else
            {
                cBoxSystem.Enabled = true;
            }

            ConnectedItem = Item;
        }

        /// <summary>
        /// Shows or hides the power-controller panel (label and on/off buttons).
        /// </summary>
        private void PowerSetVisible(bool visible)
        {
            lblRfDevSubSet.Visible = visible;
            BtnPwrOff.Visible = visible;
            BtnPwrOn.Visible = visible;
        }

        /// <summary>
        /// Shows or hides the curtain panel: the delay spinner and its label, the save button, and
        /// the open/close combobox.
        /// </summary>
        private void CurtSetVisible(bool visible)
        {
            btnRfDevSubSet.Visible = visible;
            curtRfDevSubSet.Visible = visible;
            nudCurtainDelay.Visible = visible;
            lblCurtainDelay.Visible = visible;

            cBoxCurtainCtrl.Visible = visible;
            lblCurtainCtrl.Visible = visible;
        }
        /// <summary>
        /// Toggles only the curtain-configuration title label, which the curtain panel also uses.
        /// </summary>
        private void Curt86boxSetVisible(bool visible)
        {
            curtRfDevSubSet.Visible = visible;
        }
        /// <summary>
        /// Shows or hides the IR panel, including the second pair of power buttons placed on it.
        /// </summary>
        private void IrdaBtnVisible(bool visible)
        {
            cBoxIrdaCmd.Visible = visible;
            BtnExport.Visible = visible;
            BtnImport.Visible = visible;
            BtnStudy.Visible = visible;
            BtnSend.Visible = visible;
            LBDebug.Visible = visible;
            LBIrdaCmd.Visible = visible;

            BtnCondOn.Visible = visible;
            BtnCondOff.Visible = visible;
        }

        /// <summary>
        /// Enable helpers for each RF-type panel. Message turns all of them off on every
        /// non-Connected state and turns on only the panel that matches the RF type.
        /// </summary>
        private void PowerSetEnable(bool enabled)
        {
            BtnPwrOn.Enabled = enabled;
            BtnPwrOff.Enabled = enabled;
        }
        private void CurtainSetEnable(bool enabled)
        {
            btnRfDevSubSet.Enabled = enabled;
            nudCurtainDelay.Enabled = enabled;

            cBoxCurtainCtrl.Enabled = enabled;
        }
        private void IrdaBtnEnabled(bool enabled)
        {
            cBoxIrdaCmd.Enabled = enabled;
            BtnExport.Enabled = enabled;
            BtnImport.Enabled = enabled;
            BtnStudy.Enabled = enabled;
            BtnSend.Enabled = enabled;

            BtnCondOn.Enabled = enabled;
            BtnCondOff.Enabled = enabled;              
        }
        /// <summary>
        /// Runs on the UI thread via OnDevConnMsg. e.Progress carries a percentage while connecting
        /// or transferring, the app version on Connected, and a result code on DownComplete, where
        /// 0 means success.
        /// </summary>
        public void Message(MessageEventArgs e)
        {
            DevConnState State = e.State;
            uint progress = e.Progress;
            byte apptype = e.AppType;
            byte fwtype = e.FwType;

            // Any state other than Connected first disables the per-type control buttons, so they
            // stay usable only while a link is up.
            if (State != DevConnState.State_Connected)
            {
                PowerSetEnable(false);
                IrdaBtnEnabled(false);
                CurtainSetEnable(false);       
            }

            switch (State)
            {
                case DevConnState.State_Connecting:
                    lBState.Text = "正在连接";
                    // Clamped because assigning a ProgressBar Value above Maximum (100 by default)
                    // throws ArgumentOutOfRangeException.
                    pBDownload.Value = (progress > 100) ? 100 : (int)progress;
                    break;
                case DevConnState.State_Connected:
                    // Zero means no version was reported, so the row is left unchanged.
                    if (progress != 0)
                        UpdateSubDevVer(apptype, progress, fwtype);

                    pBoxStatus.Image = evmeTo.Properties.Resources.ball_green;
                    lBState.Text = "已连接";
                    if (ConnectedItem != null)
                        LBCurrentDev.Text = GetDevName(ConnectedItem.Tag as DevOnlineState);
                    pBDownload.Value = 0;

                    BtnConnect.Text = "断开连接";
                    bTnDownLoad.Enabled = true;
                    BtnUpGradeAll.Enabled = false;
                    
                    // Enables the control panel matching the chosen RF type: 0 IR, 1 power, 2
                    // curtain.
                    if ((cBoxDevType.SelectedIndex == 2))
                    {
                        if (cBoxRfType.SelectedIndex == 0)
                            IrdaBtnEnabled(true);
                        else if (cBoxRfType.SelectedIndex == 1)
                            PowerSetEnable(true);
                        else if (cBoxRfType.SelectedIndex == 2)
                            CurtainSetEnable(true);
                    }

                    // Overrides the value UpdateSubDevVer just set: the system-upgrade box is
                    // enabled for every device type except index 3.
                    if (cBoxDevType.SelectedIndex == 3)
                        cBoxSystem.Enabled = false; 
                    else
                    {
                        cBoxSystem.Enabled = true;
                    }

                    // One-click step: once the device is connected, its matched image from
                    // tBoxFileName is started. If there is no match or the start fails, the link
                    // is stopped and the state marked Disconnecting, so the following Idle message
                    // moves on to the previous row.
                    if (AutoDownloadState == AutoDownloadState_Connecting)
                    {
                        FileDescriptor fwfile = FindMatchedFirmware(ConnectedItem);
                        if (fwfile == null || DevConn.StartUpgradeFw(tBoxFileName.Text, fwfile) == false)
                        {
                            DevConn.StopConnection();
                            AutoDownloadState = AutoDownloadState_Disconnecting;
                        }
                        else
                        {
                            AutoDownloadState = AutoDownloadState_DownLoading;
                        }                        
                    }
                    else if (AutoDownloadState == AutoDownloadState_WaitRsp)
                    {
                        DevConn.StopConnection();
                        AutoDownloadState = AutoDownloadState_Disconnecting;
                        BtnUpGradeAll.Enabled = true;
                    }

                    // For firmware type 0xa7 the 86-box button is enabled. The box's key maps are
                    // requested only if DevConn does not already hold them, and ConfKeyInfo is
                    // keyed to the selected controller index for the Box86Cfg dialog.
                    if (fwtype == 0xa7)
                    {
                        Btn86BoxCfg.Enabled = true;
                        if (DevConn.has86BoxCfg == false)
                            DevConn.SendGet86BoxCfgCmd();

                        this.ConfKeyInfo.RfId = cBoxDevID.SelectedIndex.ToString();
                        this.ConfKeyInfo.Type = "86boxRbKeyN";     
                     }
                    break;
                case DevConnState.State_DownLoading:
                    lBState.Text = "正在下载";
                    pBDownload.Value = (int)progress;
                    bTnDownLoad.Enabled = false;
                    break;
                case DevConnState.State_DownComplete:
                    // Without a connected row there is no device to report a result for.
                    if (ConnectedItem == null)
                        break;
                    if ((ConnectedItem.Tag as DevOnlineState).SubDevID != 0xfe)
                    {
                        if (progress == 0)
                            lBState.Text = "升级成功";
                        else
                            lBState.Text = "升级失败";
                    }
                    else
                    {
                        // A successful host upgrade ends the session: the link is stopped, DevConn
                        // dropped, and the form closed after the user confirms.
                        if (progress == 0)
                        {
                            MessageBox.Show("升级完成，系统重启", "升级完成", MessageBoxButtons.OK);
                            if (DevConn != null)
                            {
                                DevConn.StopConnection();
                                DevConn = null;
                            }
                            this.Close();
                        }
                        else
                            lBState.Text = "升级失败";
                    }
                    // In the one-click cycle, stopping here leads to the Idle message, which picks
                    // the next row.
                    if (AutoDownloadState == AutoDownloadState_DownLoading)
                    {
                        if (DevConn != null)
                        {
                            DevConn.StopConnection();
                            DevConn = null;
                        }
                        AutoDownloadState = AutoDownloadState_Disconnecting;
                    }
                    break;
                // Resets the UI to disconnected, releases DevConn and sets RfDevId back to 0xff so
                // no row matches until the next connect.
                case DevConnState.State_Idle:
                    pBoxStatus.Image = evmeTo.Properties.Resources.ball_red;
                    lBState.Text = "未连接";
                    LBCurrentDev.Text = "";
                    BtnConnect.Text = "手动连接";
                    RfDevId = 0xff;
                    if (DevConn != null)
                    {
                        DevConn.StopConnection();
                        DevConn = null;
                    }
                    cBoxSystem.Enabled = false; 
                    bTnDownLoad.Enabled = false;
                    BtnUpGradeAll.Enabled = true;
                    Btn86BoxCfg.Enabled = false;
                    // Walks upward from the row above ConnectedItem and connects to the first
                    // checked row with a matching image. The walk breaks at row 0 with PrvItem
                    // still set. The state drops to Idle only when the indexing throws, for
                    // example when ConnectedItem is null or is row 0 so that Items[-1] raises
                    // ArgumentOutOfRangeException.
                    if (AutoDownloadState == AutoDownloadState_Disconnecting)
                    {      
                        ListViewItem PrvItem = null;
                        try
                        {
                            PrvItem = DeviceList.Items[ConnectedItem.Index - 1];
                            while (PrvItem != null)
                            {
                                if (UpgradeDevItem(PrvItem) == true)
                                {
                                    AutoDownloadState = AutoDownloadState_Connecting;
                                    break;
                                }

                                if (PrvItem.Index == 0)
                                    break;
                                PrvItem = DeviceList.Items[PrvItem.Index - 1];                      
                            } 
                        }
                        catch (Exception) 
                        { 
                            PrvItem = null;
                        }

                        if (PrvItem == null)
                        {
                            AutoDownloadState = AutoDownloadState_Idle;                            
                        }
                    }        
                    // Cleared only after the walk above, which needs its Index.
                    ConnectedItem = null;
                    IrdaBtnEnabled(false);
                    break;
                // Configuration export in progress; the button is re-enabled on
                // State_UploadComplete.
                case DevConnState.State_UpLoadCfg:
                    lBState.Text = "正在导出";
                    pBDownload.Value = (int)progress;
                    BtnExport.Enabled = false;
                    break;
                // Configuration import in progress; the button is re-enabled on
                // State_DownloadcfgComplete.
                case DevConnState.State_Downloadcfg:
                    lBState.Text = "正在导入";
                    pBDownload.Value = (int)progress;
                    BtnImport.Enabled = false;
                    break;
                case DevConnState.State_DownloadcfgComplete:
                    BtnImport.Enabled = true;
                    break;
                case DevConnState.State_UploadComplete:
                    BtnExport.Enabled = true;
                    break;
                case DevConnState.State_QueryOnlineDevs:
                    lBState.Text = "查询设备";
                    pBDownload.Value = (int)progress;
                    break;
                // Ends the online query started at load. SubDevList is taken from the load-time
                // DevConn, whose reference is then dropped, one row is added per sub-device, and
                // the manual controls are enabled.
                case DevConnState.State_QueryComplete:
                    lBState.Text = "未连接";
                    pBDownload.Value = 0;
                    cBoxDevType.SelectedIndex = 0;
                    LbDevName.Text = Device.DeviceName;

                    ArrayList SubList = DevConn.SubDevList;
                    DevConn = null;
                    foreach (DevOnlineState item in SubList)
                    {
                        AddSubDev(item);
                    }
                    UpdateManuConnectEnable(true);
                    break;
                case DevConnState.State_WaitIapRsp:
                    break;
                default:
                    break;
            }
        }

        public delegate void MessageHandler(MessageEventArgs e);

        /// <summary>
        /// DevConnect may raise MessageSend off the UI thread, so Invoke runs Message synchronously
        /// on it. Any exception is swallowed, whether thrown by Message itself or by Invoke once
        /// the form's handle is gone after closing.
        /// </summary>
        private void OnDevConnMsg(object sender, MessageEventArgs e)
        {
            try
            {
                MessageHandler handler = new MessageHandler(Message);
                this.Invoke(handler, e);
            }
            catch (Exception)
            { 
            }
        }

        /// <summary>
        /// Sub-device id of the current or pending connection; 0xff means none. UpdateSubDevVer
        /// uses it to find the row to update.
        /// </summary>
        private byte RfDevId = 0xff;
        /// <summary>
        /// Stays 0xff within this file, so the curtain-delay fallback in
        /// cBoxRfType_SelectedIndexChanged resolves to 40.
        /// </summary>
        private uint RfDevSubParam = 0xff;
        /// <summary>
        /// Null whenever no link is active; most handlers return early on null.
        /// </summary>
        private DevConnect DevConn;

        /// <summary>
        /// Acts as a toggle. With no link it maps the type index to a sub-device id and connects.
        /// Example mappings: host 0xfe, panel 0, third controller 2 + 2 = 4 (which also passes its
        /// RF type), second clock 0x81, decoder 0xFA, pile 0xFB, first microphone 0xFC. With a link
        /// it stops it, and the resulting Idle message clears DevConn.
        /// </summary>
        private void BtnConnect_Click(object sender, EventArgs e)
        {
            byte RfDevType = 0xff;      //默认没有带红外转发类型
            if (DevConn == null)
            {
                switch (cBoxDevType.SelectedIndex)
                {
                    case 0: RfDevId = 0xfe; break;
                    case 1: RfDevId = 0x0; break;
                    case 2:
                        if (cBoxDevID.SelectedIndex < 0)
                            return;
                        RfDevId = (byte)(cBoxDevID.SelectedIndex + 2);
                        RfDevType = (byte)cBoxRfType.SelectedIndex;
                        break;
                    case 3:
                        if (cBoxDevID.SelectedIndex < 0)
                            return;
                        RfDevId = (byte)(cBoxDevID.SelectedIndex + 0x80);
                        break;
                    case 4: RfDevId = 0xFA; break;
                    case 5: RfDevId = 0xFB; break;
                    case 6:
                        if (cBoxDevID.SelectedIndex < 0)
                            return;
                        RfDevId = (byte)(cBoxDevID.SelectedIndex + 0xFC);
                        break;
                }
                DevConn = new DevConnect(Device, RfDevId, RfDevType);
                byte Action;
                // CMD_LOOKUP is used when auto-configure is ticked, otherwise CMD_CONNECT. The
                // one-click path always uses CMD_CONNECT.
                if (cBoxCfg.Checked)
                    Action = DevConnect.CMD_LOOKUP;
                else
                    Action = DevConnect.CMD_CONNECT;
                DevConn.MessageSend += OnDevConnMsg;
                // The return value is not checked; progress and the result arrive only through
                // MessageSend.
                DevConn.StartConnect(Action);
            }
            else
            {
                DevConn.StopConnection();
            }
        }

        /// <summary>
        /// Checks the container and, only if every descriptor passes, replaces FileDescList. The
        /// layout is an 8-byte tag, then 8 bytes with the descriptor count in byte 0 and the total
        /// file length in bytes 4-7. Next come count × 16-byte descriptors: byte 0 firmware type,
        /// byte 1 platform, 4-7 version, 8-11 length, 12-15 data offset. BitConverter reads in
        /// machine byte order. The trailing CRC is not checked here.
        /// </summary>
        private bool CheckUpgradeFile(string Filename)
        {
            byte TotalDesc = 0;
            UInt32 NextFwDataOrginExpect = 0;

            /*
                | 文件类型 |文件源长度 |    空           |  文件描述符1     |  文件描述符2     |  文件数据1              |  文件数据2              |  文件CRC  | 
                | "soltaTro"   | 4byte    | 4byte|描述符总数|  | datalen | Origin | ver | cbpalform ||   datalen | Origin | ver | cbpalform || data1 data2 dat3 ....  | data1 data2 dat3 ....   | CRC 4byte |
             */
            System.IO.FileStream FileHandler = new System.IO.FileStream(Filename, System.IO.FileMode.Open, System.IO.FileAccess.Read);
            try
            {
                byte[] Header = new byte[8];
                FileHandler.Read(Header, 0, 8);

                //首先判断类型，前8个字符应该是"soltaTro"
                if (System.Text.Encoding.Default.GetString(Header) != "soltaTro")
                {
                    FileHandler.Close();
                    return false;
                }

                // Reuses the header buffer for the second 8-byte block; the count is a single
                // byte, so at most 255 images.
                FileHandler.Read(Header, 0, 8);
                TotalDesc = Header[0];

                //判断字节数是否正确
                if (FileHandler.Length != BitConverter.ToUInt32(Header, 4))
                {
                    FileHandler.Close();
                    return false;
                }

                // The list is replaced only once every descriptor has passed.
                ArrayList DescList = new ArrayList();
                // Image data must follow the descriptors back to back. Example: 2 descriptors put
                // the first image at 16 + 2 × 16 = 48, and if it is 1000 bytes long the second
                // must start at 1048.
                NextFwDataOrginExpect = 16 + ((uint)TotalDesc) * 16;
                for (int i = 0; i < TotalDesc; i++)
                {
                    byte[] Desc = new byte[16];
                    FileHandler.Read(Desc, 0, 16);

                    FileDescriptor Descriptor = new FileDescriptor();
                    Descriptor.FwType = Desc[0];
                    Descriptor.PlatForm = Desc[1];
                    Descriptor.Version = BitConverter.ToUInt32(Desc, 4);
                    Descriptor.FileLen = BitConverter.ToUInt32(Desc, 8);
                    Descriptor.Offset = BitConverter.ToUInt32(Desc, 12);
                    if (Descriptor.Offset != NextFwDataOrginExpect)
                    {
                        FileHandler.Close();
                        return false;
                    }
                    NextFwDataOrginExpect += Descriptor.FileLen; 
    
                    DescList.Add(Descriptor);
                }
                FileHandler.Close();
                FileDescList = DescList;
                return true;
            }
            catch
            {
                FileHandler.Close();
                return false;
            }
   
        }
     
        /// <summary>
        /// After a file passes, its path is shown (later passed to StartUpgradeFw) and every row's
        /// available-version cell and descriptor Tag are recomputed. A rejected file leaves the
        /// earlier file, path and cells in place.
        /// </summary>
        private void BtnFile_Click(object sender, EventArgs e)
        {
            if (oPenFirmware.ShowDialog() != DialogResult.OK)
                return;
            string[] strFileName = oPenFirmware.FileNames;
            if (strFileName.Length != 1)
                return;

            if (CheckUpgradeFile(strFileName[0]) == false)
            {
                MessageBox.Show("无法识别的文件格式！ ", "文件错误", MessageBoxButtons.OK);           
                return;
            }
            tBoxFileName.Text = strFileName[0];

            foreach (ListViewItem TreeItem in DeviceList.Items)
            {
                FileDescriptor fpfile = FindMatchedFirmware(TreeItem);

                if (fpfile == null)
                {
                    TreeItem.SubItems[2].Text = null;
                    TreeItem.SubItems[2].Tag = null;
                }
                else
                {
                    uint Ver = fpfile.Version;
                    TreeItem.SubItems[2].Text = ((Ver & 0xff000000) >> 24).ToString() + "." + ((Ver & 0xff0000) >> 16).ToString() + "." + ((Ver & 0xffff)).ToString();
                    TreeItem.SubItems[2].Tag = fpfile;
                }
            }
        }


        /// <summary>
        /// Returns the first descriptor whose platform and firmware type match the row's device.
        /// For the host row the type comes from the system-upgrade box at call time: 0x50 when
        /// ticked, otherwise Host_Fw_Type. Toggling the box therefore changes what an upgrade sends
        /// without refreshing the row's displayed version.
        /// </summary>
        private FileDescriptor FindMatchedFirmware(ListViewItem DevItem)
        {
            if ((DevItem == null) || (this.FileDescList == null))
                return null;

            DevOnlineState DevState = (DevOnlineState)DevItem.Tag; 

            byte fwtype = DevState.FwType;

            //非独立子设备的主机型号要求不一样， 平台为支持型号，型号可以区分子设备！
            if (DevState.SubDevID == 0xfe)
            {
                if (cBoxSystem.Checked == true)
                    fwtype = 0x50;      //IAP升级
                else
                    fwtype = Host_Fw_Type;
            }

            foreach (FileDescriptor Desc in FileDescList)
            {
                if ((Desc.PlatForm == DevState.Platform) && (Desc.FwType == fwtype) )
                {
                    return Desc;
                }
            }
            return null;     
        }

        /// <summary>
        /// Manual upgrade of the connected device. Progress, completion and re-enabling arrive
        /// through Message.
        /// </summary>
        private void bTnDownLoad_Click(object sender, EventArgs e)
        {
            if (DevConn == null)
                return;

            FileDescriptor fwfile = FindMatchedFirmware(ConnectedItem);
            if (fwfile == null)
            {
                return;
            }
            //开始升级
            if (DevConn.StartUpgradeFw(tBoxFileName.Text, fwfile) == true)
            {
                bTnDownLoad.Enabled = false;
            }
        }

        /// <summary>
        /// Stops any open link. Messages that still arrive after the form closes are discarded by
        /// OnDevConnMsg.
        /// </summary>
        private void FrmDeviceFw_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (DevConn != null)
            {
                DevConn.StopConnection();
            }
        }

        
        /// <summary>
        /// Tries one row for the one-click cycle. Unchecked rows and rows without a matching image
        /// return false so the caller moves on. Otherwise it sets RfDevId, so UpdateSubDevVer finds
        /// this row, opens a plain CMD_CONNECT link with no RF type, and returns whether the
        /// connect started.
        /// </summary>
        private bool UpgradeDevItem(ListViewItem Item)
        {
            if (Item.Checked == false)
                return false;

            FileDescriptor fwfile = FindMatchedFirmware(Item);

            if (fwfile == null)
            {
                return false;
            }
            RfDevId = (Item.Tag as DevOnlineState).SubDevID;
            DevConn = new DevConnect(Device, RfDevId, 0xff);
            DevConn.MessageSend += OnDevConnMsg;
            return DevConn.StartConnect(DevConnect.CMD_CONNECT);
        }

        /// <summary>
        /// Starts IR learning for the selected command slot (index 0 to 4).
        /// </summary>
        private void BtnStudy_Click(object sender, EventArgs e)
        {
            if (DevConn == null)
                return;

            if (cBoxIrdaCmd.SelectedIndex < 0)
                return;

            DevConn.StartIrdaStudy((byte)this.cBoxIrdaCmd.SelectedIndex);       
        }

        /// <summary>
        /// Starts the one-click cycle only when no link is open, from the last row upward, stopping
        /// at the first row that starts connecting. Later rows are handled by the Idle branch of
        /// Message. The state is set to Idle here only when indexing throws, as with an empty list
        /// where Items[-1] is out of range.
        /// </summary>
        private void BtnUpGradeAll_Click(object sender, EventArgs e)
        {
            if (DevConn != null)
                return;

            ListViewItem LastItem = null;
            try
            {
                LastItem = DeviceList.Items[DeviceList.Items.Count - 1];
                while (LastItem!=null)
                {
                    if (UpgradeDevItem(LastItem) == true)
                    {
                        AutoDownloadState = AutoDownloadState_Connecting;
                        break;
                    }

                    if (LastItem.Index == 0)
                        break;
                    LastItem = DeviceList.Items[LastItem.Index - 1];
                }
            }
            catch (Exception)
            {
                LastItem = null;
            }

            if (LastItem == null)
            {
                AutoDownloadState = AutoDownloadState_Idle;
            }
        }

        /// <summary>
        /// Sends the stored IR code for the selected command slot.
        /// </summary>
        private void BtnSend_Click(object sender, EventArgs e)
        {
            if (DevConn == null)
                return;

            if (cBoxIrdaCmd.SelectedIndex < 0)
                return;

            DevConn.StartIrdaSend((byte)this.cBoxIrdaCmd.SelectedIndex);    
        }

        /// <summary>
        /// Power on/off for the power-controller type: argument 1 turns on, 0 turns off.
        /// </summary>
        private void BtnPwrOn_Click(object sender, EventArgs e)
        {
            if (DevConn == null)
                return;

            DevConn.StartPwrCtrl(1);
        }

        private void BtnPwrOff_Click(object sender, EventArgs e)
        {
            if (DevConn == null)
                return;

            DevConn.StartPwrCtrl(0);
        }

        /// <summary>
        /// The target file is chosen before the link check. The button stays disabled until
        /// State_UploadComplete re-enables it.
        /// </summary>
        private void BtnExport_Click(object sender, EventArgs e)
        {
            if (SaveCfgFile.ShowDialog() != DialogResult.OK)
                return;
            string[] strFileName = SaveCfgFile.FileNames;
            if (strFileName.Length != 1)
                return;

            if (DevConn == null)
                return;

            if (DevConn.StartUploadCfg(strFileName[0], 5*1024) == true)
            {
                BtnExport.Enabled = false;
            }     
        }

        /// <summary>
        /// Sends the chosen file to the device. The button stays disabled until
        /// State_DownloadcfgComplete.
        /// </summary>
        private void BtnImport_Click(object sender, EventArgs e)
        {
            if (OpenCfgFile.ShowDialog() != DialogResult.OK)
                return;
            string[] strFileName = OpenCfgFile.FileNames;
            if (strFileName.Length != 1)
                return;

            if (DevConn == null)
                return;

            if (DevConn.StartDownloadCfg(strFileName[0]) == true)
            {
                BtnImport.Enabled = false;
            }
        }

        /// <summary>
        /// Switches the visible panel for the chosen RF type. For curtains it loads the stored
        /// delay, keyed by device id, controller index and the "oldCturDelay" type.
        /// </summary>
        private void cBoxRfType_SelectedIndexChanged(object sender, EventArgs e)
        {
            //空调类型            
            if (cBoxRfType.SelectedIndex == 0)
            {
                PowerSetVisible(false);
                CurtSetVisible(false);
                Curt86boxSetVisible(false);
                IrdaBtnVisible(true);

            }
            //电源类型
            else if (cBoxRfType.SelectedIndex == 1)
            {
                CurtSetVisible(false);
                IrdaBtnVisible(false);
                Curt86boxSetVisible(false);
                PowerSetVisible(true);
            }
            else if (cBoxRfType.SelectedIndex == 2)
            {
                PowerSetVisible(false);
                IrdaBtnVisible(false);
                Curt86boxSetVisible(true);
                CurtSetVisible(true);

                ConfKeyInfo.RfId = cBoxDevID.SelectedIndex.ToString();
                ConfKeyInfo.Type = "oldCturDelay";
                AppConfig AppConfig1 = new AppConfig(ConfKeyInfo);

                byte delay = AppConfig1.GetAppConfig(AppConfig1.Key);
                // A stored 0 means no saved delay. The fallback takes RfDevSubParam's low byte,
                // with 0xff giving 40 and other values clamped to 10..254. Example: nothing saved
                // and 0xff gives 40.
                if (delay == 0)
                {
                    delay = (Byte)(RfDevSubParam & 0xff);
                    if (delay == 0xff)
                    {
                        delay = 40;
                    }
                    else if (delay > nudCurtainDelay.Maximum)
                    {
                        delay = (byte)nudCurtainDelay.Maximum;
                    }
                    else if (delay < nudCurtainDelay.Minimum)
                    {
                        delay = (byte)nudCurtainDelay.Minimum;
                    }
                }
                // A saved delay is assigned without clamping, so it must already lie within the
                // spinner's 10..254 range or NumericUpDown throws.
                nudCurtainDelay.Value = delay;
            }
        }

        /// <summary>
        /// Sends the curtain delay as sub-type 1 and saves it under the same key used for loading.
        /// Any other type sends (0, 0). DevConn is not checked here; the button is enabled only by
        /// CurtainSetEnable on Connected.
        /// </summary>
        private void btnRfDevSubSet_Click(object sender, EventArgs e)
        {
            if ((cBoxDevType.SelectedIndex == 2) && (cBoxRfType.SelectedIndex == 2))
            {
                DevConn.SetRfDevSubType(1, (byte)nudCurtainDelay.Value);

                ConfKeyInfo.RfId = cBoxDevID.SelectedIndex.ToString();
                ConfKeyInfo.Type = "oldCturDelay";
                AppConfig AppConfig1 = new AppConfig(ConfKeyInfo);
                AppConfig1.Key = ConfKeyInfo;
                AppConfig1.UpdateAppConfig((byte)nudCurtainDelay.Value);     
            }
            else
                DevConn.SetRfDevSubType(0x0, 0x0);  
       }

        /// <summary>
        /// Second pair of power buttons on the IR panel; they send the same StartPwrCtrl commands
        /// as the power panel.
        /// </summary>
        private void BtnCondOn_Click(object sender, EventArgs e)
        {
            if (DevConn == null)
                return;

            DevConn.StartPwrCtrl(1);
        }

        private void BtnCondOff_Click(object sender, EventArgs e)
        {
            if (DevConn == null)
                return;

            DevConn.StartPwrCtrl(0);
        }

        /// <summary>
        /// Opens the 86-box key editor. Cancel returns without changes. Otherwise the edited maps
        /// are stored back on DevConn, and for OK they are also sent. getMaps is read before the
        /// result is checked.
        /// </summary>
        private void Btn86BoxCfg_Click(object sender, EventArgs e)
        {
            Box86Cfg Box86Config = new Box86Cfg(this.RfDevList, DevConn.Box86KeyMaps,this.ConfKeyInfo);

            DialogResult result = Box86Config.ShowDialog();

            KeyMap[] new_maps = Box86Config.getMaps();     

            if (result == DialogResult.OK)
            {
                if (DevConn == null)
                {
                    // On OK with no link the user is told and nothing is sent or stored, since
                    // MessageBox with only an OK button returns OK.
                    if (MessageBox.Show("与设备连接异常!", "错误", MessageBoxButtons.OK) == DialogResult.OK)
                        return;
                }

                // Command layout: [0] payload length + 2, [1] 0x2C, [2] payload length, then 3
                // bytes for each of the 6 keys whose ctrlType is not 0xff. Six keys need 3 + 18 =
                // 21 bytes, which fits in 0x20.
                byte[] cmd_content = new byte[0x20];
                cmd_content[1] = 0x2C;
                int index = 3;
                for (int i = 0; i < 6; i++)
                {
                    if (new_maps[i].ctrlType == 0xff)
                    {
                        continue;
                    }

                    // Byte 1 of each entry holds rfId in the low nibble and ctrlType in the high
                    // nibble. index++ is evaluated once in the compound assignment, so the OR
                    // lands on the same byte before advancing.
                    cmd_content[index] = (byte)(new_maps[i].rfId & 0xf);
                    cmd_content[index++] |= (byte)((new_maps[i].ctrlType & 0xf) << 4);
                    cmd_content[index++] = (byte)new_maps[i].param;

                    // Byte 3 holds the key number 0 to 5 in the low nibble and lineId in the high
                    // nibble.
                    cmd_content[index] = (byte)(i & 0xf);
                    cmd_content[index++] |= (byte)(new_maps[i].lineId << 4);
                }
                // Example: two mapped keys leave index at 9, so [2] = 6 and [0] = 8.
                cmd_content[2] = (byte)(index-3);

                cmd_content[0] = (byte)(cmd_content[2] + 2); //add index and cmdsecial
                DevConn.Send86BoxCfg(cmd_content);
            }
            else if (result == DialogResult.Cancel)
            {
                return;
            }

            DevConn.Box86KeyMaps = new_maps;

            Box86Config.Close();
        }

        /// <summary>
        /// Sends curtain open (1) or close (0) as soon as an entry is chosen; it is matched by item
        /// text.
        /// </summary>
        private void cBoxCurtainCtrl_SelectedIndexChanged_1(object sender, EventArgs e)
        {
            if (DevConn == null)
                return;

            if (cBoxCurtainCtrl.Text == "窗帘开")
            {
                DevConn.StartPwrCtrl(1);
            }
            else if (cBoxCurtainCtrl.Text == "窗帘关")
            {
                DevConn.StartPwrCtrl(0);
            }
        }
    }
}
