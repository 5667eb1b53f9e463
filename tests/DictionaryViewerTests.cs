/*
 * Tests DictionaryViewer loaded from a DataTable whose columns give each entry's name, control
 * type, value, minimum, maximum, decimals, color and enabled flag. They check that values read
 * back as text, that ValueChanged reports the changed key, that a second load does not double the
 * events, and that an empty table clears the rows while the layout still resizes. The tests share
 * the "WinForms" collection, so xUnit runs them one at a time with the other tests of that
 * collection.
 */
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using com.analog.trx;
using Xunit;

namespace Tests
{
    [Collection("WinForms")]
    public class DictionaryViewerTests
    {
        private static DictionaryViewer Load()
        {
            DataTable dt = new DataTable();
            foreach (string c in new[] { "Name", "Type", "Value", "Min", "Max", "Dec", "Color", "Enabled" })
                dt.Columns.Add(c);
            // A ComboBox row's value lists its items separated by spaces: "A B C" gives three
            // items, as the first test asserts.
            dt.Rows.Add("Label", "TextBox", "hello", "0", "0", "0", "White", "true");
            dt.Rows.Add("Gain", "NumericUpDown", "3", "0", "30", "1", "White", "true");
            dt.Rows.Add("Enable", "CheckBox", "0", "0", "0", "0", "White", "true");
            dt.Rows.Add("Mode", "ComboBox", "A B C", "0", "0", "0", "White", "true");
            DictionaryViewer dv = new DictionaryViewer();
            // The columns are named here. The load in the third test passes column indexes
            // instead, for a table with only two columns.
            dv.LoadDataTable(dt, "Name", "Type", "Value", "Min", "Max", "Dec", "Color", "Enabled");
            return dv;
        }

        [Fact]
        public void LoadedRowsReadBackTheirValues()
        {
            DictionaryViewer dv = Load();
            ComboBox mode = (ComboBox)dv.GetDictViewCtrl("Mode");
            mode.SelectedIndex = 1;
            ((CheckBox)dv.GetDictViewCtrl("Enable")).Checked = true;

            Assert.Equal("hello", dv.GetDictViewValue("Label"));
            // The NumericUpDown with Dec set to 1 reads back "3.0", not "3".
            Assert.Equal("3.0", dv.GetDictViewValue("Gain"));
            // A checked CheckBox reads back as "1".
            Assert.Equal("1", dv.GetDictViewValue("Enable"));
            Assert.Equal(new[] { "A", "B", "C" }, new[] { mode.Items[0].ToString(), mode.Items[1].ToString(), mode.Items[2].ToString() });
            Assert.Equal("B", dv.GetDictViewValue("Mode"));
        }

        [Fact]
        public void ChangingAValueRaisesValueChangedWithItsKey()
        {
            DictionaryViewer dv = Load();
            List<string> changed = new List<string>();
            // ValueChanged hands over the key as a string, so List.Add can subscribe directly.
            dv.ValueChanged += changed.Add;

            ((ComboBox)dv.GetDictViewCtrl("Mode")).SelectedIndex = 2;
            dv.GetDictViewCtrl("Label").Text = "bye";

            Assert.Equal(new[] { "Mode", "Label" }, changed);
            Assert.Equal("C", dv.GetDictViewValue("Mode"));
        }

        [Fact]
        public void LoadingMoreRowsRaisesValueChangedOnceForEachChange()
        {
            DictionaryViewer dv = Load();
            List<string> changed = new List<string>();
            dv.ValueChanged += changed.Add;
            DataTable more = new DataTable();
            more.Columns.Add("Name");
            more.Columns.Add("Type");
            more.Rows.Add("Note", "TextBox");
            // If this second load hooked the existing controls again, each change below would be
            // reported twice. The expected list holds each key once.
            dv.LoadDataTable(more, 0, 1);

            ((ComboBox)dv.GetDictViewCtrl("Mode")).SelectedIndex = 2;
            dv.GetDictViewCtrl("Label").Text = "bye";

            Assert.Equal(new[] { "Mode", "Label" }, changed);
        }

        [Fact]
        public void LoadingATableWithNoRowsClearsTheRowsAndKeepsTheLayout()
        {
            DictionaryViewer dv = Load();
            DataTable empty = new DataTable();
            foreach (string c in new[] { "Name", "Type", "Value", "Min", "Max", "Dec", "Color", "Enabled" })
                empty.Columns.Add(c);
            dv.LoadDataTable(empty, "Name", "Type", "Value", "Min", "Max", "Dec", "Color", "Enabled");
            // The viewer's first child holds the rows in its own first child, which the first
            // assert expects to be empty.
            Control outer = dv.Controls[0];
            dv.Size = new Size(300, 200);

            Assert.Empty(outer.Controls[0].Controls);
            // After resizing to 300 by 200, the outer control is 291 by 191, 9 pixels less in each
            // direction.
            Assert.Equal(new Size(291, 191), outer.Size);
        }
    }
}
