/*
 * Dialog that edits one entry of a six-element KeyMap array, picked by keyId. It binds that key to
 * one RF device from the supplied list, together with a control type, a line number and, for
 * curtains, a numeric parameter. The array is held by reference, so every change made here goes
 * straight into the caller's array, including clearing other keys that use the same device.
 * Picking a device fills the control-type box, and picking a control type fills the line box and
 * parameter. The save button turns the selections back into KeyMap fields and sets DialogResult.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Collections.Generic;

namespace evmeTo
{
    public partial class KeySet : Form
    {
        /// <summary>
        /// Combo index n of cBoxDevID is element n of this list, because initBoxDevID adds the
        /// names in list order.
        /// </summary>
        private ArrayList rfDevList = new ArrayList();
        /// <summary>
        /// Shared with the caller; the loops below walk exactly six entries.
        /// </summary>
        private KeyMap[] maps = new KeyMap[6];
        /// <summary>
        /// Index into maps of the key being edited.
        /// </summary>
        private int id;
        /// <summary>
        /// Set when the user refuses to clear another key bound to the chosen device; btnOk_Click
        /// then puts the previous device back and saves nothing.
        /// </summary>
        private bool reset = false;

        public KeySet(ArrayList RfList, KeyMap[] keyMaps, int keyId)
        {
            this.rfDevList = RfList;
            this.id = keyId;
            this.maps = keyMaps;
            // Must run before initBoxDevID, which needs the combos and the SelectedIndexChanged
            // handlers that are created and wired here.
            InitializeComponent();

            this.initBoxDevID();
        }
        public void initBoxDevID()
        {
            foreach (RfDev rfdev in this.rfDevList)
            {
                this.cBoxDevID.Items.AddRange(new object[] { rfdev.name });
            }
            // A stored rfId is the combo index plus 2 (see btnOk_Click), so rfId 3 selects the
            // second device; an rfId past the end of the list selects nothing.
            if (this.maps[this.id].rfId < (this.cBoxDevID.Items.Count+2))
            {
                // Setting the index raises cBoxDevID_SelectedIndexChanged, which fills the
                // control-type box for this device.
                this.cBoxDevID.SelectedIndex = this.maps[this.id].rfId - 2;
            }
            else
            {
                this.cBoxDevID.SelectedIndex = -1;
            }
        }
        
        public void initLineId()
        {
            this.cboxLineID.Items.Clear();
            int i, j, flags = 241;
            for (i = 0; i < 6; i++)
            {
                // Only the other keys mark their lines, so this key's own line stays selectable.
                if (this.maps[i].lineId < 4 && i != id)
                {
                    flags |= 1 << this.maps[i].lineId;
                }
            }
            j = 0;
            for(i = 1; i < 4; i++)
            {
                if ((flags & 1 << i) == 0)
                {
                    this.cboxLineID.Items.Add("线路" + i.ToString());
                    // j ends as the list position of this key's current line, or 0 (the first free
                    // line) when that line is not listed.
                    if (this.maps[this.id].lineId == i)
                    {
                        j = this.cboxLineID.FindString("线路" + i.ToString());
                    }
                }
            }
            this.cboxLineID.SelectedIndex = j;
        }

        /// <summary>
        /// Counts the other keys holding a line from 1 to 3; the key being edited is left out so
        /// re-saving it does not count against itself.
        /// </summary>
        public int lineCount()
        {
            int num = 0;
            for (int i = 0; i < 6; i++)
            {
                if (((this.maps[i].lineId > 0) && (this.maps[i].lineId < 4)) && (i != this.id))
                {
                    num++;
                }
            }
            return num;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // With no device chosen, nothing is saved and the dialog stays open.
            if (this.cBoxDevID.SelectedIndex < 0)
                return;
            RfDev rfDev = this.rfDevList[this.cBoxDevID.SelectedIndex] as RfDev;
            // The two-line warning applies to device types other than 0 and 0xff, and not when the
            // key is bound as 关联.
            if ((this.lineCount() >= 2) && rfDev.type != 0 &&
                    this.cBoxCtrlType.Text != "关联"        &&
                    rfDev.type != 0xff)
            {                
                if (this.reset == false)
                {
                    // Cancel leaves everything as it was; OK clears the device selection, so the
                    // check further down resets this key and returns Abort.
                    if (MessageBox.Show("86盒最多可分配两路电源或窗帘电源线，您选择的物联设备(" + rfDev.name + ")需占用新的电源线，因此分配无效！", "警告", MessageBoxButtons.OKCancel) == DialogResult.Cancel)
                    {
                        return;
                    }
                    this.cBoxDevID.SelectedIndex = -1;
                }
                else
                    this.reset = true;
            }
            // After the user declined to clear a conflicting key, the earlier device is reselected
            // from the stored rfId and the dialog stays open.
            if (this.reset)
            {
                if ((this.maps[this.id].rfId) < (this.cBoxDevID.Items.Count + 2))
                {
                    this.cBoxDevID.SelectedIndex = this.maps[this.id].rfId-2;
                }
                else
                {
                    this.cBoxDevID.SelectedIndex = -1;
                }
                return;
            }
            if ((this.cBoxCtrlType.SelectedIndex == -1) || (this.cBoxDevID.SelectedIndex == -1))
            {
                this.maps[this.id] = new KeyMap();
                this.DialogResult = DialogResult.Abort;
            }
            else
            {
                // 关联 is stored the same way as 空调: control type 4 with no line.
                if ((this.cBoxCtrlType.Text == "空调") || (this.cBoxCtrlType.Text == "关联"))
                {
                    this.maps[this.id].ctrlType = 4;
                    this.maps[this.id].lineId = 0;
                }
                else if (this.cBoxCtrlType.Text == "电源")
                {
                    this.maps[this.id].ctrlType = 1;
                }
                else if (this.cBoxCtrlType.Text == "窗帘开")
                {
                    this.maps[this.id].ctrlType = 2;
                    // Curtain keys also keep the numeric value, 0 to 255 by the control's range.
                    this.maps[this.id].param = (int)this.tbParam.Value;
                }
                else if (this.cBoxCtrlType.Text == "窗帘关")
                {
                    this.maps[this.id].ctrlType = 3;
                    this.maps[this.id].param = (int)this.tbParam.Value;
                }
                else
                {
                    this.maps[this.id] = new KeyMap();
                    this.DialogResult = DialogResult.Abort;
                    return;
                }
                // Inverse of the mapping in initBoxDevID: combo index 0 is saved as rfId 2.
                this.maps[this.id].rfId = this.cBoxDevID.SelectedIndex + 2;
                // lineId changes only when the line box shows 线路1 to 线路3; otherwise it keeps its
                // earlier value, apart from the 0 set for type 4 above.
                for (int i = 1; i < 4; i++)
                {
                    if (this.cboxLineID.Text == ("线路" + i.ToString()))
                    {
                        this.maps[this.id].lineId = i;
                    }
                }
                
                this.DialogResult = DialogResult.OK;
            }
        }

        /// <summary>
        /// Only sets Abort; unlike the save path, it does not reset maps[id] itself.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Abort;
        }

        private void CtrlType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Each change first disables and empties the line and parameter controls, so only the
            // chosen type re-enables what it uses; 空调 and 关联 leave both off.
            this.tbParam.Enabled = false;
            this.tbParam.Value = 0;
            this.cboxLineID.Items.Clear();
            this.cboxLineID.Text = "";
            this.cboxLineID.Enabled = false;
            // Reached when the device selection is cleared; emptying the type list means no stale
            // choice can be saved.
            if (this.cBoxDevID.SelectedIndex < 0 || this.cBoxCtrlType.SelectedIndex == -1)
            {
                this.cBoxCtrlType.Items.Clear();
                this.cBoxCtrlType.Text = "";
                return;
            }
            if (this.cBoxCtrlType.Text == "电源")
            {
                this.initLineId();
                this.cboxLineID.Enabled = true;
            }
            else if ((this.cBoxCtrlType.Text == "窗帘开") || (this.cBoxCtrlType.Text == "窗帘关"))
            {
                this.cboxLineID.Enabled = true;
                this.tbParam.Enabled = true;
                this.initLineId();
                // A stored param of 0xff counts as unset and shows the default of 100.
                if (this.maps[id].param != 0xff)
                {
                    this.tbParam.Value = this.maps[id].param;
                }
                else
                {

                    this.tbParam.Value = 100;
                }
            }
        }

        private void cBoxDevID_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.cBoxDevID.SelectedIndex < 0)
            {
                // Clearing the type selection raises CtrlType_SelectedIndexChanged, which empties
                // the dependent boxes.
                this.cBoxCtrlType.SelectedIndex = -1;
            }
            else
            {
                RfDev rfDev = this.rfDevList[this.cBoxDevID.SelectedIndex] as RfDev;
                // reset is worked out again for each new device choice.
                this.reset = false;
                // Any exception in this block is swallowed, leaving the boxes filled only as far
                // as they got.
                try
                {
                    for (int i = 0; i < 6; i++)
                    {
                        // Another key bound to this device prompts for clearing unless that key is
                        // a curtain open or close; the break means only the first such key is
                        // handled.
                        if (((this.id != i) && (this.maps[i].rfId == rfDev.id)) && ((this.maps[i].ctrlType != 2) && (this.maps[i].ctrlType != 3)))
                        {
                            if (MessageBox.Show("物联设备(" + rfDev.name + ")已分配至按键" + (i + 1).ToString() + "!，是否清除按键" + (i + 1).ToString() + "的设置？", "警告", MessageBoxButtons.OKCancel) == DialogResult.OK)
                            {
                                if (rfDev.type == 2)
                                {
                                    // Keys pair up as 0-1, 2-3 and 4-5; for a type 2 device the
                                    // partner is cleared too, so i = 3 also clears key 2.
                                    int index = ((i % 2) == 0) ? (i + 1) : (i - 1);
                                    this.maps[index] = new KeyMap();
                                }
                                this.maps[i] = new KeyMap();
                            }
                            else
                            {
                                // Declining sets reset, so btnOk_Click reverts the device choice
                                // instead of saving.
                                this.reset = true;
                            }
                            break;
                        }
                    }
                    this.cBoxCtrlType.Items.Clear();
                    // Type 0, or type 0xff once two lines are in use, can only be bound as 空调, and
                    // the box is locked.
                    if ((rfDev.type == 0) || ((rfDev.type == 0xff) && (this.lineCount() >= 2)))
                    {
                        this.cBoxCtrlType.Enabled = false;
                        this.cBoxCtrlType.Items.Add("空调");
                        this.cBoxCtrlType.SelectedIndex = 0;
                    }
                    else if (rfDev.type == 1)
                    {
                        // Enabled follows the form's own Enabled state.
                        this.cBoxCtrlType.Enabled = base.Enabled;
                        this.cBoxCtrlType.Items.Add("电源");
                        this.cBoxCtrlType.Items.Add("关联");
                        // The preselection mirrors the stored ctrlType, and each assignment raises
                        // CtrlType_SelectedIndexChanged to set up the line and parameter controls.
                        if (this.maps[this.id].ctrlType == 4)
                        {
                            this.cBoxCtrlType.SelectedIndex = 1;
                        }
                        else
                        {
                            this.cBoxCtrlType.SelectedIndex = 0;
                        }
                    }
                    else if (rfDev.type == 2)
                    {
                        this.cBoxCtrlType.Enabled = base.Enabled;
                        this.cBoxCtrlType.Items.AddRange(new object[] { "窗帘开", "窗帘关" });
                        // ctrlType 0xff counts as not set yet and defaults to 窗帘开.
                        if ((this.maps[this.id].ctrlType == 2) || (this.maps[this.id].ctrlType == 0xff))
                        {
                            this.cBoxCtrlType.SelectedIndex = 0;
                        }
                        else
                        {
                            this.cBoxCtrlType.SelectedIndex = 1;
                        }
                    }
                    else
                    {
                        this.cBoxCtrlType.Enabled = base.Enabled;
                        this.cBoxCtrlType.Items.AddRange(new object[] { "空调", "电源", "窗帘开", "窗帘关" });
                        // Every other type, including 0xff with fewer than two lines in use, gets
                        // all four choices: ctrlType 4 or 0xff selects 空调, 1 selects 电源, 2 selects
                        // 窗帘开, and anything else selects 窗帘关.
                        if ((this.maps[this.id].ctrlType == 0xff) || (this.maps[this.id].ctrlType == 4))
                        {
                            this.cBoxCtrlType.SelectedIndex = 0;
                        }
                        else if (this.maps[this.id].ctrlType == 1)
                        {
                            this.cBoxCtrlType.SelectedIndex = 1;
                        }
                        else if (this.maps[this.id].ctrlType == 2)
                        {
                            this.cBoxCtrlType.SelectedIndex = 2;
                        }
                        else
                        {
                            this.cBoxCtrlType.SelectedIndex = 3;
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
        }
    }
}
