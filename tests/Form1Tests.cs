/*
 * Tests that drive Form1 through the Ui helper. Start writes a temporary gateway file and shows
 * the form. Each dialog test first registers a handler with Ui.OnDialog, which reads or edits the
 * dialog and then closes it. It then clicks the form button that opens that dialog, and checks the
 * values captured by the handler and the form's state once the click returns.
 */
using System.Collections;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace evmeTo.Tests
{
    public class Form1Tests
    {
        /// <summary>
        /// Ten digits, fifteen spaces and a nine-character address give 34 characters, the length
        /// the edit test keeps.
        /// </summary>
        const string Line = "0123456789               127.0.0.1";
        const string Other = "9876543210               127.0.0.2";

        static Form1 Start()
        {
            string file = Path.GetTempFileName();
            // The padded Line, the 20-character line and the blank line show which entries are
            // dropped: the list and text tests expect only Line and Other, with the padding
            // trimmed.
            File.WriteAllLines(file, new[] { "  " + Line + " ", "0123456789 127.0.0.1", Other, "" });
            Form1 form = new Form1(file);
            form.Show();
            return form;
        }

        [Fact]
        public void StartListsTheGatewaysOfTheFile()
        {
            Form1 form = Start();
            ListView rows = Ui.Get<ListView>(form, "DevList");
            Assert.Equal(2, rows.Items.Count);
            Assert.Equal("0123456789", rows.Items[0].Text);
            Assert.Equal("127.0.0.1", rows.Items[0].SubItems[1].Text);
            form.Close();
        }

        [Fact]
        public void DeviceListIsShownReadOnly()
        {
            Form1 form = Start();
            string text = null;
            bool readOnly = false;
            Ui.OnDialog<FrmDevlist>(d =>
            {
                TextBox box = Ui.Get<TextBox>(d, "tBoxDevList");
                text = box.Text;
                readOnly = box.ReadOnly;
                d.Close();
            });
            Ui.Click(form, "BtnDevList");
            Assert.True(readOnly);
            Assert.Equal(Line + "\r\n" + Other + "\r\n", text);
            form.Close();
        }

        [Fact]
        public void EditedListKeepsOnlyLinesOf34Characters()
        {
            Form1 form = Start();
            Ui.OnDialog<FrmDevlist>(d =>
            {
                Ui.Get<TextBox>(d, "tBoxDevList").Text = Line + "\r\nshort line\r\n " + Other + "\r\n";
                Ui.Get<Button>(d, "Btn_OK").PerformClick();
            });
            Ui.Click(form, "BtnEditList");
            Assert.Equal(new ArrayList { Line, Other }, form.Devs);
            Assert.Equal("9876543210", Ui.Get<ListView>(form, "DevList").Items[1].Text);
            form.Close();
        }

        [Fact]
        public void NetworkCardChoiceIsKeptAndPreselected()
        {
            Form1 form = Start();
            string preselected = null, chosen = null;
            Ui.OnDialog<SettingHost>(d =>
            {
                ListView cards = Ui.Get<ListView>(d, "NetCarList");
                // Read before the selection changes, so it can be compared with the form's address
                // from before the click.
                preselected = cards.SelectedItems[0].SubItems[1].Text;
                ListViewItem last = cards.Items[cards.Items.Count - 1];
                last.Selected = true;
                chosen = last.SubItems[1].Text;
                Ui.Get<Button>(d, "btnOk").PerformClick();
            });
            // Captured before the click, because choosing a card overwrites hostAddress.
            string before = form.hostAddress;
            Ui.Click(form, "BtnHost");
            Assert.Equal(before, preselected);
            Assert.Equal(chosen, form.hostAddress);
            Assert.Equal(chosen, Ui.Get<Label>(form, "lblHost").Text);
            form.Close();
        }

        [Fact]
        public void FirmwareOpensTheSelectedGateway()
        {
            Assert.NotNull(Ui.Gateway);
            Ui.Settle();
            Form1 form = Start();
            int rows = 0;
            Ui.OnDialog<FrmDeviceFw>(d =>
            {
                ListView list = Ui.Get<ListView>(d, "DeviceList");
                // Rows are counted only once the type box is enabled, so the list has finished
                // filling.
                Ui.Until(() => Ui.Get<ComboBox>(d, "cBoxDevType").Enabled);
                rows = list.Items.Count;
                d.Close();
            });
            Ui.Get<ListView>(form, "DevList").Items[0].Selected = true;
            Ui.Click(form, "BtnFirmware");
            Assert.Equal(6, rows);
            form.Close();
        }
    }
}
