using System;
using System.IO;
using System.Windows.Forms;
using Utility;

namespace DataExport
{
    /// <summary>
    /// 开始下载: 按保存的下载设置把数据文件写成中转目录下的 zalravex.dbf
    /// </summary>
    public partial class frmExport : Form
    {
        private string dataFile = "";
        private string dbfColumnList = "";

        public frmExport()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 已保存数据文件和列设置时才可以下载
        /// </summary>
        public bool SetValid()
        {
            // Call before showing. It loads the settings that butExport_Click uses, and they stay
            // "" if they were never saved.
            dataFile = SystemConfig.GetConfigData("DataExport_DataFile", "");
            dbfColumnList = SystemConfig.GetConfigData("DataExport_DbfColumnListStr", "");
            // There must be a data file and at least one entry after splitting the column string
            // on commas.
            return !string.IsNullOrEmpty(dataFile) && Strings.StringsToList(dbfColumnList, ',', true).Count > 0;
        }

        private void butSeleFolder_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog dlg = new FolderBrowserDialog();
            dlg.Description = "选择中转目录";
            if (dlg.ShowDialog() == DialogResult.OK)
                this.txtFolder.Text = dlg.SelectedPath;
            dlg.Dispose();
        }

        private void butExport_Click(object sender, EventArgs e)
        {
            string folder = this.txtFolder.Text.Trim();
            // An empty or whitespace folder fails this check too, so no export runs without a real
            // directory.
            if (!Directory.Exists(folder))
            {
                MessageBox.Show("请选择中转目录!", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            string msg;
            // The shown path is built from the same folder and file name the export writes to.
            if (new ExportData(folder).ExportDBF(dataFile, dbfColumnList, out msg))
            {
                MessageBox.Show("已下载到:\r\n" + Path.Combine(folder, ExportData.syrorenDBFFileName), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                this.Close();
            }
            else
            {
                // The dialog stays open on failure, so the user can pick another folder and retry.
                MessageBox.Show(msg, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
    }
}
