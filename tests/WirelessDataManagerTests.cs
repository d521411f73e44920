using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Utility;
using WirelessDataManager;
using Xunit;

namespace Tests
{
    /// <summary>
    /// One TestFiles folder is shared by all tests in this class.
    /// </summary>
    public class WirelessDataManagerTests : IClassFixture<TestFiles>
    {
        readonly TestFiles files;
        /// <summary>
        /// xUnit builds a new instance per test, so each test gets its own batch number.
        /// </summary>
        readonly string batch = "T" + Guid.NewGuid().ToString("N").Substring(0, 8);

        public WirelessDataManagerTests(TestFiles files)
        {
            this.files = files;
        }

        [Fact]
        public void WriteDB_StoresKnownFieldsAndOthersInOrder()
        {
            Assert.True(DBOper.DBExists());
            // COLOR and SIZE should fill 其他1 and 其他2 in the order they arrive, leaving 其他3 empty.
            // The fragment without a colon should be skipped. The full-width colon in TIME should
            // come back as an ASCII colon.
            Assert.True(DBOper.writeDB("BatchNO:" + batch + ";UserID:u1;COLOR:红;BARCODE:6901234567890;broken;SIZE:XL;NUM:2;TIME:12：30"));

            DataTable dt = DBOper.GetList("BatchNO='" + batch + "'");
            DBOper.ClearBatchNO("BatchNO='" + batch + "'");

            Assert.Equal(1, dt.Rows.Count);
            DataRow row = dt.Rows[0];
            Assert.Equal("u1", row["用户ID"]);
            Assert.Equal("6901234567890", row["条码"]);
            Assert.Equal("2", row["数量"]);
            Assert.Equal("12:30", row["时间"]);
            Assert.Equal("红", row["其他1"]);
            Assert.Equal("XL", row["其他2"]);
            Assert.Equal("", row["其他3"]);
        }

        [Fact]
        public void GetBatchNoGroupsAndClearBatchNODeletesOnlyThatBatch()
        {
            string other = batch + "X";
            DBOper.writeDB("BatchNO:" + batch + ";BARCODE:1");
            DBOper.writeDB("BatchNO:" + batch + ";BARCODE:2");
            DBOper.writeDB("BatchNO:" + other + ";BARCODE:3");

            List<string> batches = new List<string>();
            foreach (DataRow row in DBOper.GetBatchNo().Rows)
                batches.Add(row["BatchNO"].ToString());
            DBOper.ClearBatchNO("BatchNO='" + batch + "'");

            // Two rows of one batch must yield a single group entry.
            Assert.Single(batches.FindAll(b => b == batch));
            Assert.Contains(other, batches);
            Assert.Equal(0, DBOper.GetList("BatchNO='" + batch + "'").Rows.Count);
            Assert.Equal(1, DBOper.GetList("BatchNO='" + other + "'").Rows.Count);
            DBOper.ClearBatchNO("BatchNO='" + other + "'");
        }

        static T control<T>(Form form, string name) where T : Control
        {
            // Searches nested controls too; indexing [0] throws if no control has that name.
            return (T)form.Controls.Find(name, true)[0];
        }

        static frmExport openExport(DataTable dt)
        {
            frmExport frm = new frmExport();
            frm.dt = dt;
            // Every column of the table is offered for export.
            frm.dataColumnShowList = new List<string>();
            foreach (DataColumn column in dt.Columns)
                frm.dataColumnShowList.Add(column.ColumnName);
            frm.Show();
            return frm;
        }

        [Fact]
        public void FrmExport_WritesCheckedColumnsInShownOrderAndRemembersThem()
        {
            DBOper.writeDB("BatchNO:" + batch + ";UserID:u1;BARCODE:6901234567890;NUM:2");
            DBOper.writeDB("BatchNO:" + batch + ";UserID:u1;BARCODE:6902000000017;NUM:1");
            DataTable dt = DBOper.GetList("BatchNO='" + batch + "'");
            DBOper.ClearBatchNO("BatchNO='" + batch + "'");
            string file = files.PathOf("export.txt");
            // Blanking the saved order and check state keeps earlier runs from shaping the list.
            SystemConfig.WriteConfigData("WirelessDataManagerExport_sColumnOrder", "");
            SystemConfig.WriteConfigData("WirelessDataManagerExport_sColumnCheck", "");

            frmExport frm = openExport(dt);
            CheckedListBox list = control<CheckedListBox>(frm, "checkedListBox1");
            list.SetItemChecked(list.Items.IndexOf("批号"), true);
            list.SetItemChecked(list.Items.IndexOf("数量"), true);
            list.SetItemChecked(list.Items.IndexOf("条码"), true);
            // Moving 数量 up once must leave it between 批号 and 条码, as the expected lines show.
            list.SelectedIndex = list.Items.IndexOf("数量");
            control<Button>(frm, "butUp").PerformClick();
            control<CheckBox>(frm, "chkTitle").Checked = true;
            control<TextBox>(frm, "txtTitle").Text = "盘点";
            control<TextBox>(frm, "txtSymbol").Text = "\t";
            // export is non-public, so it is called through reflection with the target path.
            typeof(frmExport).GetMethod("export", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(frm, new object[] { file });
            frm.Close();

            // The title line comes first, then one tab-separated line per row in the shown column
            // order.
            Assert.Equal(new[] { "盘点", batch + "\t2\t6901234567890", batch + "\t1\t6902000000017" }, File.ReadAllLines(file));

            // The second form must restore the checked columns, separator and title flag saved by
            // the first.
            frmExport again = openExport(dt);
            CheckedListBox restored = control<CheckedListBox>(again, "checkedListBox1");
            Assert.Equal(new object[] { "批号", "数量", "条码" }, ToArray(restored.CheckedItems));
            Assert.Equal("\t", control<TextBox>(again, "txtSymbol").Text);
            Assert.True(control<CheckBox>(again, "chkTitle").Checked);
            // Checking only 上传时间 here, then closing, must replace the earlier saved choice; the
            // third form checks this.
            for (int i = 0; i < restored.Items.Count; i++)
                restored.SetItemChecked(i, restored.Items[i].ToString() == "上传时间");
            again.Close();

            frmExport third = openExport(dt);
            Assert.Equal(new object[] { "上传时间" }, ToArray(control<CheckedListBox>(third, "checkedListBox1").CheckedItems));
            third.Close();
        }

        static object[] ToArray(CheckedListBox.CheckedItemCollection items)
        {
            object[] array = new object[items.Count];
            items.CopyTo(array, 0);
            return array;
        }
    }
}
