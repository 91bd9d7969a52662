/*
 * Lets the user pick one of six key slots, map it through KeySet, and see each slot labelled with
 * the RF device it drives. The constructor copies the incoming maps and restores the last checked
 * slot. After that, every check change saves the slot number, 1 to 6, through AppConfig. getMaps
 * hands the edited copies back for the caller to read after OK.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace evmeTo
{
    /// <summary>
    /// The six keys of an 86-box panel. It edits its own copy of the key maps, so Cancel leaves
    /// the caller's maps as they were; the checked key is kept with AppConfig.
    /// </summary>
    public partial class Box86Cfg : Form
    {
        private ArrayList rfDevList;
        private KeyMap[] maps = new KeyMap[6];
        private AppConfig config;
        private RadioButton[] rbKeys;

        public Box86Cfg(ArrayList RfList, KeyMap[] keyMaps, ConfigkeyInfo key)
        {
            InitializeComponent();
            rfDevList = RfList;
            for (int i = 0; i < 6; i++)
            {
                KeyMap map = keyMaps[i];
                // A null entry becomes a fresh KeyMap, so every later maps[i] access has an object
                // to read.
                maps[i] = (map == null) ? new KeyMap() : new KeyMap { rfId = map.rfId, ctrlType = map.ctrlType, param = map.param, lineId = map.lineId };
            }
            rbKeys = new RadioButton[] { rbKey1, rbKey2, rbKey3, rbKey4, rbKey5, rbKey6 };
            AppConfig keyConfig = new AppConfig(key);
            byte checkedKey = keyConfig.GetAppConfig(key);
            // A stored 0, which is what an unsaved key reads as, or any value above 6 falls back
            // to key 1. A stored 3 checks rbKeys[2].
            rbKeys[(checkedKey >= 1 && checkedKey <= 6) ? checkedKey - 1 : 0].Checked = true;
            // Assigned only after Checked is set above. rbKey_CheckedChanged tests config for
            // null, so it does not write back the value just read.
            config = keyConfig;
            UpdateKeyText();
        }

        public KeyMap[] getMaps()
        {
            return maps;
        }

        private int CheckedKey()
        {
            return Array.FindIndex(rbKeys, rb => rb.Checked);
        }

        private void UpdateKeyText()
        {
            for (int i = 0; i < 6; i++)
            {
                rbKeys[i].Text = "按键" + (i + 1).ToString();
                foreach (RfDev dev in rfDevList)
                {
                    // A slot whose ctrlType is 0xff gets no name, even if its rfId matches a
                    // device.
                    if ((maps[i].ctrlType != 0xff) && (dev.id == maps[i].rfId))
                    {
                        rbKeys[i].Text += "  " + dev.name;
                    }
                }
            }
        }

        private void rbKey_CheckedChanged(object sender, EventArgs e)
        {
            if ((config != null) && (sender as RadioButton).Checked)
            {
                config.UpdateAppConfig((byte)(CheckedKey() + 1));
            }
        }

        private void BtnKeySet_Click(object sender, EventArgs e)
        {
            int key = CheckedKey();
            // 删除按键 answers Abort: the key is left unset.
            if (new KeySet(rfDevList, maps, key).ShowDialog(this) == DialogResult.Abort)
            {
                maps[key] = new KeyMap();
            }
            UpdateKeyText();
        }
    }
}
