using System;
using System.Windows.Forms;
using Utility;

namespace DataExport
{
    /// <summary>
    /// 选择文本文件(.txt/.csv)的分隔符; 确定后保存到 DataExport_TxtSymbol, 设置、预览和下载都按它读取文件
    /// </summary>
    public partial class frmTxtSymbol : Form
    {
        /// <summary>
        /// Callers check bSucc. Symbol is only set when the user confirms.
        /// </summary>
        public bool bSucc = false;
        public string Symbol = "";

        public frmTxtSymbol()
        {
            InitializeComponent();
        }

        private void rbOther_CheckedChanged(object sender, EventArgs e)
        {
            txtOther.Enabled = rbOther.Checked;
        }

        private void butOK_Click(object sender, EventArgs e)
        {
            // The "other" text is read first and overridden by any fixed choice, so it counts only
            // when rbOther is checked. It is at most one character, and empty is possible only
            // here.
            string symbol = txtOther.Text;
            if (rbComma.Checked) symbol = ",";
            else if (rbTab.Checked) symbol = "\t";
            else if (rbSemicolon.Checked) symbol = ";";
            else if (rbVertical.Checked) symbol = "|";
            if (string.IsNullOrEmpty(symbol))
            {
                MessageBox.Show("请输入分隔符!", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // This is saved before closing, so the setting holds even if the caller ignores
            // Symbol.
            SystemConfig.WriteConfigData("DataExport_TxtSymbol", symbol);
            this.Symbol = symbol;
            this.bSucc = true;
            this.Close();
        }

        private void butCancel_Click(object sender, EventArgs e)
        {
            this.bSucc = false;
            this.Close();
        }
    }
}
