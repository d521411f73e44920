using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace DataExport
{
    /// <summary>
    /// 从工作簿的工作表中选择一个; 未选择就关闭时 Sheet 为空
    /// </summary>
    public partial class frmExcelSheet : Form
    {
        /// <summary>
        /// The caller fills sheets before showing. Sheet stays "" on cancel, on an empty list, or
        /// with nothing selected.
        /// </summary>
        public List<string> sheets = new List<string>();
        public string Sheet = "";

        public frmExcelSheet()
        {
            InitializeComponent();
        }

        private void frmExcelSheet_Load(object sender, EventArgs e)
        {
            foreach (string sheet in sheets)
                lstSheets.Items.Add(sheet);
            if (lstSheets.Items.Count > 0)
                lstSheets.SelectedIndex = 0;
        }

        private void butOK_Click(object sender, EventArgs e)
        {
            // A double-click with no selection leaves the dialog open instead of closing with an
            // empty Sheet.
            if (lstSheets.SelectedItem == null) return;
            this.Sheet = lstSheets.SelectedItem.ToString();
            this.Close();
        }

        private void butCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
