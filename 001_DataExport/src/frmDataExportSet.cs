/*
 * Lets the user load a text, CSV or Excel data file into a read-only grid and map grid columns by
 * position to fixed target names through a header context menu. The mapping lives only in the
 * header texts, each marked with a downFlag prefix, and the grid data itself is not changed. On
 * load the form reopens the file, delimiter or sheet, and mapping saved in SystemConfig. Choosing
 * a new file first asks for a delimiter or sheet, then loadData fills the grid and applies the
 * saved headers. Save writes the mapping as a positional comma list together with the file and
 * sheet, then sets status.ExportViewReload.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using System.IO;
using Utility;
using DBHelper;

namespace DataExport
{
    public partial class frmDataExportSet : Form
    {
        /// <summary>
        /// Allowed target names; only these count as mappings in the menu and on save.
        /// </summary>
        private List<string> DbfColumnListDef = new List<string>();
        private string DbfColumnListDefStr = "条码,编码,名称,规格/颜色,单位/尺码,进价,发价,零售价,库存,供应商";
        /// <summary>
        /// Saved mapping, one entry per grid column position, where a blank entry means the column
        /// is unmapped.
        /// </summary>
        private List<string> DbfColumnList = new List<string>();
        /// <summary>
        /// Prefix added to mapped header texts; it is stripped again before names are compared.
        /// </summary>
        private string downFlag = "▽";
        /// <summary>
        /// Menu texts that double as commands in ItemClicked, matched by text, so they must differ
        /// from every target name.
        /// </summary>
        private string columnCancelSelect = "取消选择";
        private string columnCancelSelectAll = "取消所有选择";
      

        public frmDataExportSet()
        {
            InitializeComponent ();
        }

        private void frmDataExportSet_Load(object sender, EventArgs e)
        {
            this.DbfColumnListDef = Strings.StringsToList(this.DbfColumnListDefStr, ',', true);
            // With nothing saved, the default list itself is the mapping, so on first run column 0
            // is headed "▽ 条码", column 1 "▽ 编码", and so on.
            this.DbfColumnList = Strings.StringsToList(SystemConfig.GetConfigData("DataExport_DbfColumnListStr", DbfColumnListDefStr), ',', false);
            // Starting Tag at "" lets butSave call Tag.ToString() even when no file loads.
            this.txtImportFile.Tag = "";
            
            string dataFile = SystemConfig.GetConfigData("DataExport_DataFile", "");
            if (!String.IsNullOrEmpty(dataFile))
            {
                string extName = Path.GetExtension(dataFile);
                string sparam = "";
                // Any other extension leaves sparam empty, and loadData then ends with its
                // empty-data message.
                if (extName.ToUpper() == ".TXT" || extName.ToUpper() == ".CSV")
                {
                    sparam = SystemConfig.GetConfigData("DataExport_TxtSymbol", ",");
                }
                else if (extName.ToUpper() == ".XLS" || extName.ToUpper() == ".XLSX")
                {
                    sparam = SystemConfig.GetConfigData("DataExport_ExcelSheet","");
                }
                if (!File.Exists(dataFile))
                {
                    // A missing file only warns; the menu is still built below.
                    MessageBox.Show("找不到文件:\r\n" + dataFile, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    try
                    {
                        loadData(dataFile, sparam, "");
                        this.txtImportFile.Text = dataFile;
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.ToString());
                    }
                }
            }
            // The menu is built whether or not the load succeeded, and the handler is subscribed
            // once because Load runs once.
            initShowSelectColumnMenu();
        }

        private void butSeleFile_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFile = new OpenFileDialog();
            openFile.Filter = "数据文件(*.txt;*.csv;*.xls;*.xlsx)|*.txt;*.csv;*.xls;*.xlsx";
            openFile.Title = "选择要下载的文件";
            openFile.RestoreDirectory = true;
            // Errors raised while reading workbook sheets or loading are shown as a message, and
            // the current grid stays as it was.
            if (openFile.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    this.loadDataReady(openFile.FileName);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.ToString());
                }
            }
            openFile.Dispose();
        }

        /// <summary>
        /// Asks for the delimiter or sheet before loading; cancelling any dialog returns and leaves
        /// the current grid and file as they are.
        /// </summary>
        private void loadDataReady(string filename)
        {
            string extName = Path.GetExtension(filename);
            string param = "";
            // A plain .TXT file asks for a delimiter only when txtColumnsConfig is not in use;
            // otherwise param stays "" and loadData reads by that config.
            if (extName.ToUpper() == ".TXT")
            {
                txtColumnsConfig txtDef = new txtColumnsConfig();
                if (txtDef.Use == false)
                {
                    frmTxtSymbol frm = new frmTxtSymbol();
                    frm.ShowDialog();
                    frm.Dispose();
                    if (!frm.bSucc) return;
                    param = frm.Symbol;
                }
            }
            else if (extName.ToUpper() == ".CSV")
            {
                frmTxtSymbol frm = new frmTxtSymbol();
                frm.ShowDialog();
                frm.Dispose();
                if (!frm.bSucc) return;
                param = frm.Symbol;
            }
            else if (extName.ToUpper() == ".XLS" || extName.ToUpper() == ".XLSX")
            {
                List<string> sheets = new NpoiHelper(filename).GetSheets();
                // Example: a workbook with one sheet loads that sheet directly, several sheets
                // prompt for a choice, and zero sheets return without loading.
                if (sheets.Count == 1) param = sheets[0];
                else if (sheets.Count > 1)
                {
                    frmExcelSheet frmsheet = new frmExcelSheet();
                    frmsheet.sheets = sheets; 
                    frmsheet.ShowDialog();
                    frmsheet.Dispose();
                    if (String.IsNullOrEmpty(frmsheet.Sheet)) return;
                    param = frmsheet.Sheet;
                }
                else
                {
                    return;
                }
            }

            try
            {
                loadData(filename, param, "");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }


        /// <summary>
        /// para1 is the delimiter for text and CSV files and the sheet name for workbooks.
        /// </summary>
        private void loadData(string filename, string para1, string para2)
        {
            DataTable dt = new DataTable();
            string extName = Path.GetExtension(filename);
            string sheet = "";
            if (extName.ToUpper() == ".TXT")
            {
                txtColumnsConfig txtDef=new txtColumnsConfig();
                if (txtDef.Use == false)
                {
                    dt = new DBHelper.TxtHelper(para1).GetDataTable(filename);
                }
                else
                {
                    // Here the configured column layout is used and para1 is ignored.
                    dt = txtDef.GetDataTable(filename);
                }
            }
            else if (extName.ToUpper() == ".CSV")
            {
                dt = new DBHelper.TxtHelper(para1).GetDataTable(filename);
            }
            else if (extName.ToUpper() == ".XLS" || extName.ToUpper() == ".XLSX")
            {
                sheet = para1;
                dt = new NpoiHelper(filename).GetDataTable(sheet);
            }
            // An empty table leaves the previous grid, headers, file and sheet in place.
            if (dt.Rows.Count == 0 || dt.Columns.Count == 0)
            {
                MessageBox.Show("当前数据文件数据为空");
                return;
            }
            // From here on the grid, file and sheet are replaced together.
            this.dataGridView1.DataSource = dt;
            // The file and sheet are taken only with their data, so save never pairs them with
            // another file's grid. Only workbooks set the sheet, so a text file keeps an empty Tag.
            this.txtImportFile.Text = filename;
            this.txtImportFile.Tag = sheet;
            for (int i = 0; i < this.dataGridView1.Columns.Count; i++)
            {
                // Unsortable columns make a header click only open the mapping menu instead of
                // also sorting rows.
                this.dataGridView1.Columns[i].SortMode = DataGridViewColumnSortMode.NotSortable;
                // Clearing every header first means columns that setColumnHeader does not map stay
                // blank rather than showing the table's own column names.
                this.dataGridView1.Columns[i].HeaderText = "";
            }
            setColumnHeader();
        }

        private void butSave_Click(object sender, EventArgs e)
        {
            string filename = this.txtImportFile.Text;
            // Tag is always set, to "" at Load and by loadData, so ToString has a value here.
            string sheet = this.txtImportFile.Tag.ToString();
            if (String.IsNullOrEmpty(filename))
            {
                MessageBox.Show("请先选择数据文件!", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            
            string columnStr =string.Empty;
            bool bHasBarCode = false;
            for (int i = 0; i < dataGridView1.Columns.Count; i++)
            {
                // Example: with three columns headed "▽ 条码", "" and "▽ 名称", the loop builds
                // "条码,,名称,", keeping positions and leaving a trailing comma.
                string colText = dataGridView1.Columns[i].HeaderText.Trim();
                colText = colText.Replace(downFlag, "").Trim();
                // A header that is not an allowed name is written as an empty slot, so the
                // positions still line up.
                if (string.IsNullOrEmpty(colText) || !this.DbfColumnListDef.Exists(item => item == colText))
                    columnStr += ",";
                else
                    columnStr += colText + ",";

                if (colText == "条码") bHasBarCode = true;
            }

            // A mapping without the barcode column is refused and nothing is written.
            if (bHasBarCode == false)
            {
                MessageBox.Show("未设置条码列，不能保存！", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            
            SystemConfig.WriteConfigData("DataExport_DbfColumnListStr", columnStr);
            SystemConfig.WriteConfigData("DataExport_DataFile", filename);
            SystemConfig.WriteConfigData("DataExport_ExcelSheet", sheet);
            // Raises the shared flag so the export view can tell that the settings changed.
            status.ExportViewReload = true;
            MessageBox.Show("保存成功", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
             
        }

        private void initShowSelectColumnMenu()
        {
            // Clear removes only the items; the ItemClicked handler below would be added again if
            // this ran twice.
            this.contextMenuStrip1.Items.Clear();
            foreach (string itemString in DbfColumnListDef)
            {
                this.contextMenuStrip1.Items.Add(itemString);
            }
            this.contextMenuStrip1.Items.Add(new ToolStripSeparator());
            this.contextMenuStrip1.Items.Add(columnCancelSelect);
            this.contextMenuStrip1.Items.Add(columnCancelSelectAll);
            this.contextMenuStrip1.ItemClicked += new ToolStripItemClickedEventHandler(contextMenuStrip1_ItemClicked);
        }

        //设置列标题
        public void setColumnHeader()
        {
            // If every saved entry is blank, the default list is used instead, so a saved ",,,"
            // still gives default headers.
            bool bNullColHeader=true;
            foreach (string str in this.DbfColumnList) {
                if (!String.IsNullOrEmpty(str.Trim())) {
                    bNullColHeader = false;
                    break;
                }
            }
            List<string> newHeadList = new List<string>();
            if (bNullColHeader)
            {              
                newHeadList =DbfColumnListDef;
            }
            else {               
                newHeadList = DbfColumnList; 
            }
   
            int i = 0;
            for (i = 0; i < this.dataGridView1.Columns.Count; i++)
            {
                // Blank or missing entries give an empty header; for example, the list
                // "条码","","名称" over 5 columns yields "▽ 条码", "", "▽ 名称", "", "".
                if (i < newHeadList.Count && !String.IsNullOrEmpty(newHeadList[i].Trim()))
                    this.dataGridView1.Columns[i].HeaderText = downFlag+" " +newHeadList[i];
                else
                    this.dataGridView1.Columns[i].HeaderText = "";
            }
            
        }

        //列标题选择操作响应
        private void contextMenuStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            int index = -1;
            string selectItem;           
            // Tag holds the column index stored by showSelectColumnMenu, which is the only place
            // the menu is shown, so it is set before any click.
            if (int.TryParse(this.contextMenuStrip1.Tag.ToString(), out index))
            {
                selectItem = e.ClickedItem.Text;
                // Cancelling clears only the clicked column; other columns keep their mappings.
                if (e.ClickedItem.Text == columnCancelSelect)
                {
                    this.dataGridView1.Columns[index].HeaderText ="";
                    return;
                }
                else if (e.ClickedItem.Text == columnCancelSelectAll)
                {
                    for (int i = 0; i < this.dataGridView1.Columns.Count; i++)
                    {
                        this.dataGridView1.Columns[i].HeaderText = "";
                    }
                    return;
                }
                else
                {
                    // Names already used on other columns are disabled before the menu opens,
                    // which keeps a name from being picked for a second column through the menu.
                    // Any other item does nothing.
                    if (this.DbfColumnListDef.Exists(item => item == selectItem))
                    {
                        this.dataGridView1.Columns[index].HeaderText =downFlag+" "+selectItem;
                        return;
                    }
                 }
            }            
        }

        //菜单项设置可用
        private void setShowSelectColumnMenuItemEnabled(string item, bool bEnable)
        {
            for (int i = 0; i < this.contextMenuStrip1.Items.Count; i++)
            {
                // Every item whose text matches is changed, not only the first one.
                if (this.contextMenuStrip1.Items[i].Text == item) 
                    this.contextMenuStrip1.Items[i].Enabled = bEnable;
            }
        }

        //弹出复写菜单
        private void showSelectColumnMenu(int columnIndex,Point point)
        {   
            //还原菜单可选项
            for (int i = 0; i < this.contextMenuStrip1.Items.Count; i++)
            {
                // Re-enabling everything first makes names freed since the last popup choosable
                // again.
                this.contextMenuStrip1.Items[i].Enabled = true;
            }

            //禁用已选项
            List<string> list = getSelectColumnList();
            foreach (string item in list)
            {
                setShowSelectColumnMenuItemEnabled(item, false);
            }
            // The index is stored as a boxed int and read back through ToString and int.TryParse
            // in ItemClicked.
            this.contextMenuStrip1.Tag = columnIndex;            
            this.contextMenuStrip1.Show(point); 
        }

        //获取已选列数组
        private List<string> getSelectColumnList()
        {
            List<string> list=new List<string>();
            for (int i = 0; i < this.dataGridView1.Columns.Count; i++)
            {
                string colText = this.dataGridView1.Columns[i].HeaderText.Trim();
                // Only allowed names count, so headers that have been cleared or set to other text
                // free nothing and block nothing.
                colText = colText.Replace(this.downFlag,"").Trim();
                if(!string.IsNullOrEmpty(colText))
                {
                    if (this.DbfColumnListDef.Exists(colItem => colItem == colText))
                    {
                        list.Add(colText);
                    }
                }
            }
            return list;
        }

        private void dataGridView1_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Cursor.Position is in screen coordinates, which is what ContextMenuStrip.Show(Point)
            // expects.
            showSelectColumnMenu(e.ColumnIndex, System.Windows.Forms.Cursor.Position);
        }
    }
}
