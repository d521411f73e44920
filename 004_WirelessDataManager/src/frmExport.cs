/*
 * Lets the user pick, order and export columns of a DataTable to a delimited text file or an Excel
 * file. The caller sets dt and dataColumnShowList before showing the form. On load, saved settings
 * are read from SystemConfig, and the column list is reordered by the saved order and shown with
 * the saved check marks. The up and down buttons swap neighbouring rows, export writes the checked
 * columns in displayed order, and closing writes the title, separator, order and check marks back
 * to SystemConfig.
 */
using System;
using System.Data;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Windows.Forms;
using System.Collections.Generic;
using DBHelper;
using Utility;
using System.Data.SQLite;

namespace WirelessDataManager
{
    public partial class frmExport : Form
    {
        /// <summary>
        /// Source rows for export. Checked list items are used as column names in this table, so
        /// each item must be a column of dt.
        /// </summary>
        public DataTable dt;
        /// <summary>
        /// Must be set before Load. changeColumnOrder reorders this list in place, so the caller's
        /// list object changes too.
        /// </summary>
        public List<string> dataColumnShowList;
        private bool bTitle = false;
        private string sTitle = "";
        private string sSymbol = ",";
        /// <summary>
        /// sColumnOrder and sColumnCheck hold column names, each followed by a semicolon, in the
        /// form built by getColumnOrder and getColumnCheck.
        /// </summary>
        private string sColumnOrder = "";
        private string sColumnCheck = "";

        public frmExport()
        {
            InitializeComponent();
        }
        private void frmExport_Load(object sender, EventArgs e)
        {
            // The current field values are passed as defaults for settings not yet saved.
            bTitle = SystemConfig.GetConfigData("WirelessDataManagerExport_bTitle", bTitle);
            sTitle = SystemConfig.GetConfigData("WirelessDataManagerExport_sTitle", sTitle);
            sSymbol = SystemConfig.GetConfigData("WirelessDataManagerExport_sSymbol", sSymbol);
            sColumnOrder = SystemConfig.GetConfigData("WirelessDataManagerExport_sColumnOrder", sColumnOrder);
            sColumnCheck = SystemConfig.GetConfigData("WirelessDataManagerExport_sColumnCheck", sColumnCheck);

            chkTitle.Checked = bTitle;
            txtSymbol.Text = sSymbol;
            txtTitle.Text = sTitle;
            txtTitle.ReadOnly = !bTitle;

            // Must run before the list is filled so the items appear in the saved order; empty
            // names are then skipped.
            changeColumnOrder();
            bool b = false;
            foreach (string item in dataColumnShowList)
            {
                if (!string.IsNullOrEmpty(item))
                {
                    // Prefixing a semicolon delimits every saved name on both sides. Saved
                    // "sn;num;" becomes ";sn;num;", which contains ";num;" but not ";nu;", so only
                    // whole names match.
                    b = (";" + sColumnCheck).IndexOf(";" + item + ";") != -1;
                    checkedListBox1.Items.Add(item, b);
                }
            }
        }
        /// <summary>
        /// Moves names found in the saved order to the front in that order and ignores saved names
        /// no longer present; other columns keep their relative order behind them. Example: list
        /// A,B,C,D with saved "C;A;" gives C,A,B,D. Nothing changes when no order is saved or the
        /// list is empty.
        /// </summary>
        private void changeColumnOrder()
        {
            if (string.IsNullOrEmpty(sColumnOrder.Trim())
                || dataColumnShowList.Count <= 0)
            {
                return;
            }
            string[] str = sColumnOrder.Split(';');
            List<string> strList = new List<string>();
            foreach (string item in str)
            {
                if (dataColumnShowList.Exists(delegate(string s) { return s == item;}))
                {
                    dataColumnShowList.Remove(item);
                    strList.Add(item);
                }
            }
            dataColumnShowList.InsertRange(0, strList);
        }
        /// <summary>
        /// Records every item in displayed order, checked or not, each followed by a semicolon.
        /// </summary>
        private string getColumnOrder()
        {
            string str = "";
            foreach (object item in checkedListBox1.Items)
            {
                str += item.ToString() + ";";
            }
            return str;
        }
        private string getColumnCheck()
        {
            string str = "";
            foreach (object item in checkedListBox1.CheckedItems)
            {
                str += item.ToString() + ";";
            }
            return str;
        }
        private void chkTitle_CheckedChanged(object sender, EventArgs e)
        {
            txtTitle.ReadOnly = !chkTitle.Checked;
        }
        /// <summary>
        /// Runs on every close, both after an export and when the form is simply closed, so the
        /// settings persist either way. The title text is saved even when the title is disabled.
        /// </summary>
        private void frmExport_FormClosing(object sender, FormClosingEventArgs e)
        {
            SystemConfig.WriteConfigData("WirelessDataManagerExport_bTitle", chkTitle.Checked.ToString());
            SystemConfig.WriteConfigData("WirelessDataManagerExport_sTitle", txtTitle.Text);
            SystemConfig.WriteConfigData("WirelessDataManagerExport_sSymbol", txtSymbol.Text);
            SystemConfig.WriteConfigData("WirelessDataManagerExport_sColumnOrder", getColumnOrder());
            SystemConfig.WriteConfigData("WirelessDataManagerExport_sColumnCheck", getColumnCheck());
        }

        /// <summary>
        /// Up needs a row above the selection, and Down needs a row below it.
        /// </summary>
        private void checkedListBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            butUp.Enabled = (checkedListBox1.SelectedIndex > 0);
            butDown.Enabled = (checkedListBox1.Items.Count - 1 > checkedListBox1.SelectedIndex);
        }
        /// <summary>
        /// Swaps text and check state with the row above, then moves the selection so it stays on
        /// the moved item.
        /// </summary>
        private void butUp_Click(object sender, EventArgs e)
        {
            string tempItem = checkedListBox1.Items[checkedListBox1.SelectedIndex - 1].ToString();
            bool tempChecked = checkedListBox1.GetItemChecked(checkedListBox1.SelectedIndex - 1);
            checkedListBox1.Items[checkedListBox1.SelectedIndex - 1] = checkedListBox1.Items[checkedListBox1.SelectedIndex];
            checkedListBox1.SetItemChecked(checkedListBox1.SelectedIndex - 1, checkedListBox1.GetItemChecked(checkedListBox1.SelectedIndex));
            checkedListBox1.Items[checkedListBox1.SelectedIndex] = tempItem;
            checkedListBox1.SetItemChecked(checkedListBox1.SelectedIndex, tempChecked);
            checkedListBox1.SelectedIndex -= 1;
        }
        private void butDown_Click(object sender, EventArgs e)
        {
            string tempItem = checkedListBox1.Items[checkedListBox1.SelectedIndex + 1].ToString();
            bool tempChecked = checkedListBox1.GetItemChecked(checkedListBox1.SelectedIndex + 1);
            checkedListBox1.Items[checkedListBox1.SelectedIndex + 1] = checkedListBox1.Items[checkedListBox1.SelectedIndex];
            checkedListBox1.SetItemChecked(checkedListBox1.SelectedIndex + 1, checkedListBox1.GetItemChecked(checkedListBox1.SelectedIndex));
            checkedListBox1.Items[checkedListBox1.SelectedIndex] = tempItem;
            checkedListBox1.SetItemChecked(checkedListBox1.SelectedIndex, tempChecked);
            checkedListBox1.SelectedIndex += 1;
        }
        private void butExport_Click(object sender, EventArgs e)
        {
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.RestoreDirectory = true;
            dlg.Title = "导出文件";
            dlg.Filter = (rbTxt.Checked ? "(*.txt)|*.txt" : "(*.xls)|*.xls");
            dlg.FileName = "导出" + DateTime.Now.ToString("yyyyMMddHHmmss");
            if (dlg.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            try
            {
                if (rbTxt.Checked)
                    export(dlg.FileName);
                else
                    exportExcel(dlg.FileName);
                // Closing before the message box saves the settings. If writing throws, the error
                // is shown and the form stays open with its choices.
                this.Close();
                MessageBox.Show(dlg.FileName, "已导出到", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        private void exportExcel(string filename)
        {
            string[] columnsArray = new string[checkedListBox1.CheckedItems.Count];
            for (int i = 0; i < checkedListBox1.CheckedItems.Count; i++)
            {
                columnsArray[i] = checkedListBox1.CheckedItems[i].ToString();
            }
            // ToTable with distinct false keeps every row and only the checked columns, in list
            // order. The title stays empty when it is not enabled.
            DataTable dtTemp = dt.DefaultView.ToTable(false, columnsArray);
            string sTitle = "";
            if (chkTitle.Checked)
                sTitle = txtTitle.Text;
            NpoiHelper.SaveToFile(sTitle, dtTemp, filename);
        }
        /// <summary>
        /// Writes one line per row of dt, with the checked columns joined by the separator and an
        /// optional title line first; no header row of column names is written. Example: checked a,
        /// b, c with separator "," gives "a,b,c". FileMode.Create replaces an existing file, and
        /// the whole text is built in memory before one write.
        /// </summary>
        private void export(string filename)
        {
            sSymbol = txtSymbol.Text;
            int mCount = checkedListBox1.CheckedItems.Count;
            using (StreamWriter writer = new StreamWriter(new FileStream(filename, FileMode.Create),
                Encoding.Default))
            {
                StringBuilder sbTemp = new StringBuilder();
                if (chkTitle.Checked)
                    sbTemp.AppendLine(txtTitle.Text);
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    int j = 0;
                    foreach (string item in checkedListBox1.CheckedItems)
                    {
                        sbTemp.Append(dt.Rows[i][item]);
                        if (j < mCount - 1)
                            sbTemp.Append(sSymbol);
                        j++;
                    }
                    sbTemp.AppendLine();
                }
                writer.Write(sbTemp.ToString());
            }
        }

        /// <summary>
        /// The separator is editable only for Txt because the Excel export does not use it.
        /// </summary>
        private void rbTxt_CheckedChanged(object sender, EventArgs e)
        {
            txtSymbol.ReadOnly = !rbTxt.Checked;
        }
    }
}
