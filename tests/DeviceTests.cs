/*
 * Drives FrmDeviceFw through its controls, then checks the form and the fields of the GatewayStub
 * Gw for each job. The jobs are listing modules, loading firmware packages, connecting, upgrading,
 * infrared and power control, curtain settings and 86-box key maps. Gw is static and its modules
 * keep their state from test to test, so tests that assert on FwImage, IrTable or KeyTable first
 * reset or set it. Open, Connect and Row are the helpers every test uses, and Package builds
 * firmware files byte by byte.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Gateway;
using Xunit;

namespace evmeTo.Tests
{
    /// <summary>FrmDeviceFw's jobs against the gateway stand-in on 127.0.0.1.</summary>
    public class DeviceTests
    {
        static readonly GatewayStub Gw = Ui.Gateway;
        /// <summary>
        /// A repeating 3000-byte pattern and 50 bytes counting 1 to 50, so a lost or misplaced
        /// chunk shows up in the final Assert.Equal against Gw's FwImage.
        /// </summary>
        static readonly byte[] HostImage = Enumerable.Range(0, 3000).Select(i => (byte)(i * 7)).ToArray();
        static readonly byte[] ModuleImage = Enumerable.Range(0, 50).Select(i => (byte)(i + 1)).ToArray();
        const byte HostPlatform = 0x51, HostFw = 0x51, ModulePlatform = 0xA0, ModuleFw = 0xA1;

        static FrmDeviceFw Open(string id = null)
        {
            Ui.Settle();
            // Other IDs get no answers, because GatewayStub.Handle drops every frame whose ten ID
            // bytes differ from its DeviceId.
            id = id ?? Gw.DeviceId;
            FrmDeviceFw form = new FrmDeviceFw(new DeviceStatus { DeviceID = id, DeviceName = id, IpAddress = "127.0.0.1" });
            // Mono's file dialog never finishes listing a folder that holds a named pipe, as the
            // temporary folder does while dotnet runs; its last folder is kept in ~/.mono.
            foreach (string dialog in new[] { "oPenFirmware", "SaveCfgFile", "OpenCfgFile" })
                Ui.Get<FileDialog>(form, dialog).InitialDirectory = AppDomain.CurrentDomain.BaseDirectory;
            form.Show();
            Ui.Until(() => Ui.Get<ComboBox>(form, "cBoxDevType").Enabled);
            return form;
        }

        static string State(FrmDeviceFw form)
        {
            return Ui.Get<Label>(form, "lBState").Text;
        }

        /// <summary>
        /// type and index are positions in the two combo boxes, not module IDs. The tests use (2,0)
        /// for module 2, (2,1) for 3, (2,2) for 4, (2,3) for 5, (3,0) for 0x80 and (0,0) for the
        /// host 0xFE, as their asserts on Gw.Modules show.
        /// </summary>
        static void Connect(FrmDeviceFw form, int type, int index)
        {
            Ui.Get<ComboBox>(form, "cBoxDevType").SelectedIndex = type;
            Ui.Get<ComboBox>(form, "cBoxDevID").SelectedIndex = index;
            Ui.Click(form, "BtnConnect");
            // 已连接 is lBState's connected text, and 未连接 is the disconnected one used below.
            Ui.Until(() => State(form) == "已连接");
        }

        static ListViewItem Row(FrmDeviceFw form, byte id)
        {
            // Matches the SubDevID of each row's Tag rather than the row's position. First throws
            // when no row has that ID, which fails the test.
            return Ui.Get<ListView>(form, "DeviceList").Items.Cast<ListViewItem>().First(r => Ui.Get<byte>(r.Tag, "SubDevID") == id);
        }

        /// <summary>A firmware package: "soltaTro", descriptor count, file length, descriptors, data, CRC.</summary>
        static byte[] Package(params Tuple<byte, byte, uint, byte[]>[] parts)
        {
            MemoryStream file = new MemoryStream();
            BinaryWriter w = new BinaryWriter(file);
            w.Write(System.Text.Encoding.ASCII.GetBytes("soltaTro"));
            // The header is 16 bytes: the eight magic bytes, the part count padded to four bytes,
            // and the total file length as a little-endian int.
            w.Write(new byte[] { (byte)parts.Length, 0, 0, 0 });
            w.Write(16 + 16 * parts.Length + parts.Sum(p => p.Item4.Length) + 4);
            // Each descriptor is 16 bytes: Item1, Item2, two zero bytes, version, data length and
            // data offset. For Load(form, true) the file is 16 + 2*16 + 3000 + 50 + 4 = 3102
            // bytes, with host data at 48 and module data at 3048.
            int offset = 16 + 16 * parts.Length;
            foreach (var p in parts)
            {
                w.Write(new byte[] { p.Item1, p.Item2, 0, 0 });
                w.Write(p.Item3);
                w.Write(p.Item4.Length);
                w.Write(offset);
                offset += p.Item4.Length;
            }
            foreach (var p in parts)
                w.Write(p.Item4);
            // Four zero bytes fill the CRC slot named in the summary, and the length written above
            // counts them.
            w.Write(0);
            return file.ToArray();
        }

        static string Load(FrmDeviceFw form, bool host)
        {
            string path = Path.GetTempFileName();
            // The tests expect 0x01010009 to show as 1.1.9 and 0x02000007 as 2.0.7, that is top
            // byte, next byte, then the low 16 bits.
            var module = Tuple.Create(ModuleFw, ModulePlatform, 0x01010009u, ModuleImage);
            File.WriteAllBytes(path, host ? Package(Tuple.Create(HostFw, HostPlatform, 0x02000007u, HostImage), module) : Package(module));
            Ui.ChooseFile(path);
            Ui.Click(form, "BtnFile");
            return path;
        }

        [Fact]
        public void GatewayRowsShowNamesAndVersions()
        {
            FrmDeviceFw form = Open();
            Assert.Equal(new[] { "主机", "控制面板", "客厅空调", "电源控制器", "窗帘控制器", "86盒" },
                Ui.Get<ListView>(form, "DeviceList").Items.Cast<ListViewItem>().Select(r => r.Text));
            Assert.Equal("APP 1.2.3", Row(form, 0xFE).SubItems[1].Text);
            // The same split holds here: the low 16 bits of 1.0.258 are 0x0102, which is 258.
            Assert.Equal("APP 1.0.258", Row(form, 2).SubItems[1].Text);
            form.Close();
        }

        [Fact]
        public void AnotherGatewaysIdGetsNoRowsAndDefaultDeviceNames()
        {
            // No module answers this ID, so the list stays empty. The device combo then shows the
            // default name plus the type index.
            FrmDeviceFw form = Open("9876543210");
            Assert.Empty(Ui.Get<ListView>(form, "DeviceList").Items);
            Ui.Get<ComboBox>(form, "cBoxDevType").SelectedIndex = 2;
            Assert.Equal("物联设备 2", Ui.Get<ComboBox>(form, "cBoxDevID").Items[0]);
            form.Close();
        }

        [Fact]
        public void FirmwarePackageMatchesItsRows()
        {
            FrmDeviceFw form = Open();
            string path = Load(form, true);
            Assert.Equal("2.0.7", Row(form, 0xFE).SubItems[2].Text);
            Assert.Equal("1.1.9", Row(form, 3).SubItems[2].Text);
            Assert.Equal("", Row(form, 5).SubItems[2].Text);

            byte[] bad = Package(Tuple.Create(ModuleFw, ModulePlatform, 1u, ModuleImage));
            // With one part the descriptor starts at byte 16, so byte 28 is the low byte of the
            // data offset. That offset goes from 32 to 33 and no longer points just past the
            // descriptors.
            bad[28]++;
            string badPath = Path.GetTempFileName();
            File.WriteAllBytes(badPath, bad);
            Ui.OnDialog<Form>(box => box.Close(), box => box.Text == "文件错误");
            Ui.ChooseFile(badPath);
            Ui.Click(form, "BtnFile");
            // The refused file must leave the earlier package loaded: the path box still shows the
            // first file, and FileDescList keeps its two descriptors.
            Assert.Equal(path, Ui.Get<TextBox>(form, "tBoxFileName").Text);
            Assert.Equal(2, Ui.Get<System.Collections.ArrayList>(form, "FileDescList").Count);
            form.Close();
        }

        [Fact]
        public void ForeignFilesAreRefused()
        {
            // The form is never shown, so only CheckUpgradeFile's reading of the file is
            // exercised.
            FrmDeviceFw form = new FrmDeviceFw(new DeviceStatus());
            byte[] good = Package(Tuple.Create(ModuleFw, ModulePlatform, 1u, ModuleImage));
            Func<Action<byte[]>, bool> check = spoil =>
            {
                byte[] bad = (byte[])good.Clone();
                spoil(bad);
                string path = Path.GetTempFileName();
                File.WriteAllBytes(path, bad);
                return (bool)Ui.Call(form, "CheckUpgradeFile", path);
            };
            // The untouched package must pass, and each spoiled copy differs from it in exactly
            // one byte.
            Assert.True(check(b => { }));
            // Byte 7 is the last of the eight magic bytes.
            Assert.False(check(b => b[7] = (byte)'x'));
            // Byte 12 is the low byte of the length field. The file is 16 + 16 + 50 + 4 = 86
            // bytes, and the field now says 87.
            Assert.False(check(b => b[12]++));
            Assert.False(check(b => b[28]++));
        }

        [Fact]
        public void ConnectAndDisconnectWithAutoConfiguration()
        {
            FrmDeviceFw form = Open();
            // GatewayStub records msg[1] of each 0xA1 frame as LastAction. With cBoxCfg checked,
            // connecting must leave 3 there, and disconnecting must leave 2.
            Ui.Get<CheckBox>(form, "cBoxCfg").Checked = true;
            Connect(form, 3, 0);
            Assert.Equal(3, Gw.Modules[0x80].LastAction);
            Assert.Equal("无线电子钟1", Row(form, 0x80).Text);
            Ui.Click(form, "BtnConnect");
            Ui.Until(() => State(form) == "未连接" && Gw.Modules[0x80].LastAction == 2);
            form.Close();
        }

        [Fact]
        public void HostAndModuleUpgrade()
        {
            // Both images are cleared first. GatewayStub keeps FwImage between tests and sets it
            // only when the assembled chunks total exactly FwLength bytes.
            Gw.Modules[2].FwImage = Gw.Modules[0xFE].FwImage = null;
            FrmDeviceFw form = Open();
            Load(form, true);
            Connect(form, 2, 0);
            Ui.Click(form, "bTnDownLoad");
            Ui.Until(() => State(form) == "升级成功");
            Assert.Equal(ModuleImage, Gw.Modules[2].FwImage);
            Ui.Click(form, "BtnConnect");
            Ui.Until(() => State(form) == "未连接");
            Ui.Settle();

            Connect(form, 0, 0);
            string message = null;
            // The host upgrade ends with a box titled 升级完成. The handler records that title and
            // closes the box. The form then disposes itself, so the test waits for IsDisposed
            // instead of calling Close.
            Ui.OnDialog<Form>(box => { message = box.Text; box.Close(); }, box => box.Text == "升级完成");
            Ui.Click(form, "bTnDownLoad");
            Ui.Until(() => form.IsDisposed);
            Assert.Equal("升级完成", message);
            Assert.Equal(HostImage, Gw.Modules[0xFE].FwImage);
        }

        [Fact]
        public void OneClickUpgradesCheckedMatchingRows()
        {
            // All images are cleared so that the final assert sees only this run's upgrades.
            foreach (Module m in Gw.Modules.Values)
                m.FwImage = null;
            FrmDeviceFw form = Open();
            Load(form, false);
            // Row 3 matches the package, since it showed 1.1.9 in FirmwarePackageMatchesItsRows,
            // yet it is unchecked here. The final assert allows only modules 2 and 4, so an
            // unchecked row must be skipped.
            Row(form, 3).Checked = false;
            Ui.Click(form, "BtnUpGradeAll");
            // The condition needs both module 2's image and DevConn back to null, meaning the
            // batch has left no connection open.
            Ui.Until(() => Gw.Modules[2].FwImage != null && Ui.Get<object>(form, "DevConn") == null, 30000);
            Assert.Equal(ModuleImage, Gw.Modules[4].FwImage);
            Assert.Equal(ModuleImage, Gw.Modules[2].FwImage);
            Assert.Equal(new byte[] { 2, 4 }, Gw.Modules.Values.Where(m => m.FwImage != null).Select(m => m.Id).OrderBy(i => i));
            form.Close();
        }

        [Fact]
        public void InfraredStudySendAndPower()
        {
            Module aircon = Gw.Modules[2];
            FrmDeviceFw form = Open();
            Connect(form, 2, 0);
            // GatewayStub adds p[2] of a 0x26 payload to Learned and stores p[2] of a 0x27 payload
            // in LastSent, so command index 3 must arrive as code 3.
            Ui.Get<ComboBox>(form, "cBoxIrdaCmd").SelectedIndex = 3;
            Ui.Click(form, "BtnStudy");
            Ui.Until(() => aircon.Learned.Contains(3));
            Ui.Click(form, "BtnSend");
            Ui.Until(() => aircon.LastSent == 3);
            Ui.Click(form, "BtnCondOn");
            // A 0x2A payload sets Power to p[2], 1 for on and 0 for off.
            Ui.Until(() => aircon.Power == 1);
            Ui.Click(form, "BtnCondOff");
            Ui.Until(() => aircon.Power == 0);
            form.Close();
        }

        [Fact]
        public void PowerControllerOnAndOff()
        {
            Module power = Gw.Modules[3];
            uint version = power.Version;
            // Module 3 reports version 0 while the form opens and connects, then gets its real
            // version back. The power buttons must still be visible and enabled.
            power.Version = 0;
            FrmDeviceFw form = Open();
            Connect(form, 2, 1);
            power.Version = version;
            Assert.True(Ui.Get<Button>(form, "BtnPwrOn").Visible && Ui.Get<Button>(form, "BtnPwrOn").Enabled);
            object conn = Ui.Get<object>(form, "DevConn");
            Ui.Call(conn, "UpdateRfList");
            // RfTypes[6] is 1 only during the second UpdateRfList. It is restored before
            // GetRfDevType, so the result of 1 must come from the list that call fetched, not from
            // a new request.
            Gw.RfTypes[6] = 1;
            Ui.Call(conn, "UpdateRfList");
            Gw.RfTypes[6] = 0xff;
            Assert.Equal((byte)1, Ui.Call(conn, "GetRfDevType", (byte)6));
            Ui.Click(form, "BtnPwrOn");
            Ui.Until(() => power.Power == 1);
            Ui.Click(form, "BtnPwrOff");
            Ui.Until(() => power.Power == 0);
            form.Close();
        }

        [Fact]
        public void CurtainDelayIsSentSavedAndShownAgain()
        {
            Module curtain = Gw.Modules[4];
            FrmDeviceFw form = Open();
            Connect(form, 2, 2);
            NumericUpDown delay = Ui.Get<NumericUpDown>(form, "nudCurtainDelay");
            // Takes whichever of 77 and 88 differs from the shown value, so a value left from an
            // earlier run cannot pass the reopen check.
            int value = delay.Value == 77 ? 88 : 77;
            delay.Value = value;
            Ui.Click(form, "btnRfDevSubSet");
            // A seven-byte 0x2C payload carries the sub-type in p[2] and the delay as a big-endian
            // uint in p[3..6], and GatewayStub stores both.
            Ui.Until(() => curtain.CurtainSubType == 1 && curtain.CurtainParam == value);
            Ui.Get<ComboBox>(form, "cBoxCurtainCtrl").SelectedIndex = 0;
            Ui.Until(() => curtain.Power == 1);
            form.Close();

            // The second form is never connected, so the saved delay must appear just from
            // selecting the same combo positions.
            form = Open();
            Ui.Get<ComboBox>(form, "cBoxDevType").SelectedIndex = 2;
            Ui.Get<ComboBox>(form, "cBoxDevID").SelectedIndex = 2;
            Assert.Equal(value, Ui.Get<NumericUpDown>(form, "nudCurtainDelay").Value);
            form.Close();
        }

        [Fact]
        public void InfraredCodesExportAndImport()
        {
            Module aircon = Gw.Modules[2];
            Random random = new Random();
            // Random contents make any partial or shifted export fail the comparison against the
            // 5120-byte table.
            random.NextBytes(aircon.IrTable);
            FrmDeviceFw form = Open();
            Connect(form, 2, 0);
            string path = Path.GetTempFileName();
            // The file starts at 6000 bytes, so the export must leave exactly 5120. An untruncated
            // write would leave 880 extra bytes and fail SequenceEqual.
            File.WriteAllBytes(path, new byte[6000]);
            Ui.OnDialog<Form>(box => box.Controls.OfType<Button>().First(b => b.Text == "OK").PerformClick(), box => box.GetType().Name == "MessageBoxForm");
            Ui.ChooseFile(path);
            Ui.Click(form, "BtnExport");
            // Reading while the form still holds the file open can throw IOException, which counts
            // as not done yet.
            Ui.Until(() => { try { return File.ReadAllBytes(path).SequenceEqual(aircon.IrTable); } catch (IOException) { return false; } });

            byte[] codes = new byte[5120];
            random.NextBytes(codes);
            File.WriteAllBytes(path, codes);
            Ui.ChooseFile(path);
            Ui.Click(form, "BtnImport");
            Ui.Until(() => State(form) == "正在导入");
            // While the import runs, a second StartUpgradeFw, given a FileDescriptor built through
            // its non-public constructor, must return false.
            Assert.False((bool)Ui.Call(Ui.Get<object>(form, "DevConn"), "StartUpgradeFw", path,
                Activator.CreateInstance(typeof(FrmDeviceFw).Assembly.GetType("evmeTo.FileDescriptor"), true)));
            // Each 0x29 frame that GatewayStub accepts fills 16 bytes at its offset, which makes
            // 320 frames for the whole table.
            Ui.Until(() => aircon.IrTable.SequenceEqual(codes));
            form.Close();
        }

        [Fact]
        public void Box86KeysAreFetchedEditedAndSent()
        {
            Module box = Gw.Modules[5];
            // GatewayStub answers 0x2E with this table's length byte and then its bytes. A 0x2C
            // payload of any length other than seven replaces the table.
            box.KeyTable = new byte[] { 0x13, 0xff, 0x10, 0x46, 0xff, 0x02 };
            FrmDeviceFw form = Open();
            Connect(form, 2, 3);
            Ui.Until(() => Ui.Get<KeyMap[]>(Ui.Get<object>(form, "DevConn"), "Box86KeyMaps")[0] != null);
            string key1 = null, key2 = null;
            Ui.OnDialog<Box86Cfg>(dialog =>
            {
                key1 = Ui.Get<RadioButton>(dialog, "rbKey1").Text;
                Ui.Get<RadioButton>(dialog, "rbKey2").Checked = true;
                Ui.OnDialog<KeySet>(keySet =>
                {
                    // Device index 2 in KeySet is the curtain controller, as the key 2 label
                    // asserted below shows.
                    Ui.Get<ComboBox>(keySet, "cBoxDevID").SelectedIndex = 2;
                    Ui.Get<Button>(keySet, "btnOk").PerformClick();
                });
                Ui.Get<Button>(dialog, "BtnKeySet").PerformClick();
                key2 = Ui.Get<RadioButton>(dialog, "rbKey2").Text;
                Ui.Get<Button>(dialog, "BtnOK").PerformClick();
            });
            Ui.Click(form, "Btn86BoxCfg");
            Assert.Equal("按键1  电源控制器", key1);
            Assert.Equal("按键2  窗帘控制器", key2);
            // Setting key 2 grows the table from six to nine bytes. 0x24, 100, 0x21 are inserted
            // after the first three bytes, ahead of the old last three.
            Ui.Until(() => box.KeyTable.SequenceEqual(new byte[] { 0x13, 0xff, 0x10, 0x24, 100, 0x21, 0x46, 0xff, 0x02 }));

            bool remembered = false;
            string type3 = null;
            Ui.OnDialog<Box86Cfg>(dialog =>
            {
                // Box86Cfg saved the checked key through AppConfig and reads it back in its
                // constructor, so rbKey2 must start checked.
                remembered = Ui.Get<RadioButton>(dialog, "rbKey2").Checked;
                Ui.OnDialog<KeySet>(keySet => Ui.Get<Button>(keySet, "btnCancel").PerformClick());
                Ui.Get<Button>(dialog, "BtnKeySet").PerformClick();
                key2 = Ui.Get<RadioButton>(dialog, "rbKey2").Text;
                Ui.Get<RadioButton>(dialog, "rbKey3").Checked = true;
                Ui.OnDialog<KeySet>(keySet =>
                {
                    type3 = Ui.Get<ComboBox>(keySet, "cBoxCtrlType").Text;
                    Ui.Get<Button>(keySet, "btnCancel").PerformClick();
                });
                Ui.Get<Button>(dialog, "BtnKeySet").PerformClick();
                Ui.Get<Button>(dialog, "BtnCancel").PerformClick();
            });
            Ui.Click(form, "Btn86BoxCfg");
            Assert.True(remembered);
            // After KeySet is cancelled for key 2, the label must show no device name.
            Assert.Equal("按键2", key2);
            Assert.Equal("空调", type3);
            // The whole second dialog was cancelled. Box86Cfg edited copies only, so the form's
            // maps still put key 2 on RF device 4.
            Assert.Equal(4, Ui.Get<KeyMap[]>(Ui.Get<object>(form, "DevConn"), "Box86KeyMaps")[1].rfId);
            form.Close();
        }
    }
}
