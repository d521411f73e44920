/*
 * Lets the user pick a data file, previews it in a grid and starts the settings, export and
 * wireless download steps. SelectFile stores the path in labFileName.Text and hands it to
 * loadDataReady, which works out the separator or sheet. loadData then reads and binds the table,
 * and setColumnHeader labels or hides its columns. Headers come from the
 * DataExport_DbfColumnListStr setting, and labFileName.Tag keeps the sheet that was read. The
 * shared status.ExportViewReload flag makes OnEnter reload once after a settings change.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Utility;
using System.IO;
namespace DataExport
{
    public class frmExportView : Form
    {
        public delegate void myMessageHandler(string flag, string msg);

        public event myMessageHandler myMessage;

        public void OnMyMessage(string flag, string msg)
        {
            if(myMessage!=null){
                 myMessage(flag, msg);
            }
        }

        private System.ComponentModel.IContainer components = null;
        private DataGridView dataGridView1;
        private Panel panel1;
        private Button butExport;
        private Button butExportSet;
        private Button butSeleFile;
        private Label labFileName;
        private Button butNetDownload;

        /// <summary>
        /// Starts empty and is filled only by OnEnter's reload and by ExportSeted; until then
        /// setColumnHeader hides every grid column.
        /// </summary>
        List<string> DbfColumnList = new List<string>();
        public frmExportView()
        {
            InitializeComponent();
        }

        private void frmExportView_Load(object sender, EventArgs e)
        {
             labFileName.Tag = "";
             // Clears any pending reload request; Load does its own read below when the label
             // holds an existing file.
             status.ExportViewReload = false;
             // Until a file is chosen the label holds only its placeholder text, and nothing is read.
             if (File.Exists(this.labFileName.Text)) loadDataReady(this.labFileName.Text);
        }

        protected override void OnEnter(EventArgs e)
        {
            // The flag is consumed once: the column list is re-read from settings before the file
            // is loaded again, so the new headers apply.
            if (status.ExportViewReload)
            {
                status.ExportViewReload = false;
                DbfColumnList = Utility.Strings.StringsToList(Utility.SystemConfig.GetConfigData("DataExport_DbfColumnListStr", ""), ',', false);
                loadDataReady(this.labFileName.Text);
            }
        }

        /// <summary>
        /// 判断导出数据是否已经设置过
        /// </summary>
        /// <returns></returns>
        public bool ExportSeted()
        {
            // Also refreshes the DbfColumnList field as a side effect. The result is true when at
            // least one entry is nonblank: ",,条码" gives true, ",," gives false.
            bool valid = false;
            DbfColumnList = Utility.Strings.StringsToList(Utility.SystemConfig.GetConfigData("DataExport_DbfColumnListStr", ""), ',', false);
            foreach (string s in DbfColumnList)
            {
                if (!string.IsNullOrEmpty(s.Trim()))
                {
                    valid = true;
                    break;
                }
            }
            return valid;
        }
        private void butSeleFile_Click(object sender, EventArgs e)
        {
            SelectFile(true);
        }
        private void butExportSet_Click(object sender, EventArgs e)
        {
             // The settings window is not opened here; the subscriber to myMessage decides what to
             // do with this request.
             OnMyMessage("open", "frmDataExportSet");
        }

        private void butExport_Click(object sender, EventArgs e)
        {
            frmExport frm = new frmExport();
            // frmExport decides whether the settings are complete; the dialog is disposed whether
            // or not it was shown.
            if (!frm.SetValid())
            {
                MessageBox.Show("请先操作[下载设置]");
            }
            else
            {
                frm.ShowDialog();
            }
            frm.Dispose();
        }
  
        #region 数据文件处理
        #region 选择文件
        /// <summary>
        /// Returns whether the user confirmed a file. With load false only the label and Tag change
        /// and nothing is read. A read that throws is shown in a message box, and the selection
        /// still counts as made.
        /// </summary>
        public bool SelectFile(bool load)
        {
            bool selected = false;
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = "数据文件(*.txt;*.csv;*.xls;*.xlsx)|*.txt;*.csv;*.xls;*.xlsx";
            ofd.Title = "选择要下载的文件";
            ofd.RestoreDirectory = true; 
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                selected = true;
                labFileName.Text = ofd.FileName;
                labFileName.Tag = "";
                try
                {
                    if(load)loadDataReady(ofd.FileName);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.ToString());
                }
            }
            else
            {
                selected = false;
            }
            ofd.Dispose();
            return selected;
        }
         #endregion
        #region 数据预读
        /// <summary>
        /// 是不是可以直接读取
        /// 读取前需要一些数据
        /// 类似Excel文档需要选择sheet
        /// txt文件需要选择分隔符
        /// lcsv需要分隔符
       /// </summary>
       /// <param name="filename"></param>
       private void loadDataReady(string filename)
       {
           string filetype = Path.GetExtension(filename);
           // srcStr starts as the configured sheet name and is replaced by the separator for .txt
           // and .csv. In the fixed-width .txt case it keeps the sheet name, which loadData then
           // ignores.
           string TxtSymbol = SystemConfig.GetConfigData("DataExport_TxtSymbol", ",");
           string srcStr = SystemConfig.GetConfigData("DataExport_ExcelSheet", "");
           //txt文件从配置文件当中读取
           if (filetype.ToUpper() == ".TXT")
           {
               //txt文件采用固定字段长度形式，则不用设置分隔符
               if (!new txtColumnsConfig().Use)
               {
                   srcStr = TxtSymbol;
                }
           }
            else if (filetype.ToUpper() == ".CSV")//cve暂时采用默认分隔符，从系统配置文件中读取
            {
                srcStr = TxtSymbol;
            }
            else if(filetype.ToUpper() == ".XLS" || filetype.ToUpper() == ".XLSX")// Excel
            {
                ///当前已经保存的sheet
                List<string> sheets = new DBHelper.NpoiHelper(filename).GetSheets();
                // One sheet is used without asking; with several the user picks one in
                // frmExcelSheet.
                if (sheets.Count == 1)
                {
                    srcStr = sheets[0];
                }
                else if (sheets.Count > 1)
                {
                    frmExcelSheet fe = new frmExcelSheet();
                    fe.sheets = sheets;
                    fe.ShowDialog();
                    fe.Dispose();
                    if (string.IsNullOrEmpty(fe.Sheet)) return;///为空取消操作
                    srcStr = fe.Sheet;
                }
                else
                {
                    return;///不可以进行下一步的操作
                }
            }
            try
            {
                loadData(filename, srcStr, "");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
       }

        #endregion
        #region 读取文件
        /// <summary>
        /// para1 is the separator for .txt and .csv or the sheet name for Excel. Any other
        /// extension leaves the table without columns, which takes the empty-data branch below.
        /// </summary>
        private void loadData(string filename, string para1, string para2)
       {
            DataTable dt = new DataTable();
            string filetype = Path.GetExtension(filename);
            if (filetype.ToUpper() == ".TXT")
            {
                if (!new txtColumnsConfig().Use)
                {
                    dt = new DBHelper.TxtHelper(para1).GetDataTable(filename);
                }
                else
                {
                    dt = new txtColumnsConfig().GetDataTable(filename);
                }
            }
            else if (filetype.ToUpper() == ".CSV")
            {
                dt = new DBHelper.TxtHelper(para1).GetDataTable(filename);
            }
            else if(filetype.ToUpper() == ".XLS" || filetype.ToUpper() == ".XLSX")///excel2007
            {
                string ExcelSheet = para1;
                dt = new DBHelper.NpoiHelper(filename).GetDataTable(ExcelSheet);
                // Records the sheet actually read; SelectFile clears it again for the next file.
                labFileName.Tag = ExcelSheet;
            }
           //读取出数据为空
            if (dt.Rows.Count == 0 || dt.Columns.Count == 0)
            {
                MessageBox.Show("当前数据文件数据为空");
            }
            else
            {
                dataGridView1.DataSource = dt;
                // Every column is first reset to not sortable, blank header and visible, so a
                // column hidden for an earlier file does not stay hidden; setColumnHeader then
                // decides.
                for (int col = 0; col < dataGridView1.Columns.Count; col++)
                {
                        dataGridView1.Columns[col].SortMode = DataGridViewColumnSortMode.NotSortable;
                        dataGridView1.Columns[col].HeaderText = "";
                        dataGridView1.Columns[col].Visible = true;
                 }
                setColumnHeader();
            }
        }
       #endregion
        #endregion
        /// <summary>
        /// Column i takes DbfColumnList[i] as its header when that entry exists and is nonblank;
        /// otherwise it is hidden. With the list "编码,,名称" and five columns, column 0 shows 编码 and
        /// column 2 shows 名称, while columns 1, 3 and 4 are hidden.
        /// </summary>
        public void setColumnHeader()
        {
            for (int i = 0; i < dataGridView1.Columns.Count; i++)
            {
                if (i < DbfColumnList.Count && !string.IsNullOrEmpty(DbfColumnList[i].Trim()))
                    dataGridView1.Columns[i].HeaderText = DbfColumnList[i];
                else
                {
                    dataGridView1.Columns[i].Visible = false;
                }
             
            }
        }

        private void butNetDownload_Click(object sender, EventArgs e)
        {
             // Reads the list string from settings afresh instead of using the DbfColumnList
             // field, and passes the label text as the file name.
             string DbfColumnListStr=Utility.SystemConfig.GetConfigData("DataExport_DbfColumnListStr","");
             string filename=labFileName.Text;
             WirelessDownload.frmWirelessDownload frm = new WirelessDownload.frmWirelessDownload();
             frm.filename = filename;
             frm.DbfColumnList = DbfColumnListStr;
             frm.ShowDialog();
             frm.Dispose();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Controls are added grid first, then label, then panel. Docking runs from the last added,
        /// so the panel takes the top, the label the bottom, and the grid fills what remains.
        /// </summary>
        private void InitializeComponent()
        {
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.panel1 = new System.Windows.Forms.Panel();
            this.butNetDownload = new System.Windows.Forms.Button();
            this.butSeleFile = new System.Windows.Forms.Button();
            this.butExport = new System.Windows.Forms.Button();
            this.butExportSet = new System.Windows.Forms.Button();
            this.labFileName = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dataGridView1.ColumnHeadersHeight = 25;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dataGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView1.EnableHeadersVisualStyles = false;
            this.dataGridView1.Location = new System.Drawing.Point(0, 36);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.RowHeadersVisible = false;
            this.dataGridView1.RowTemplate.Height = 23;
            this.dataGridView1.Size = new System.Drawing.Size(734, 468);
            this.dataGridView1.TabIndex = 14;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.butNetDownload);
            this.panel1.Controls.Add(this.butSeleFile);
            this.panel1.Controls.Add(this.butExport);
            this.panel1.Controls.Add(this.butExportSet);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(734, 36);
            this.panel1.TabIndex = 15;
            // 
            // butNetDownload
            // 
            this.butNetDownload.Location = new System.Drawing.Point(344, 8);
            this.butNetDownload.Name = "butNetDownload";
            this.butNetDownload.Size = new System.Drawing.Size(75, 23);
            this.butNetDownload.TabIndex = 9;
            this.butNetDownload.Text = "无线下载";
            this.butNetDownload.UseVisualStyleBackColor = true;
            this.butNetDownload.Click += new System.EventHandler(this.butNetDownload_Click);
            // 
            // butSeleFile
            // 
            this.butSeleFile.Location = new System.Drawing.Point(12, 8);
            this.butSeleFile.Name = "butSeleFile";
            this.butSeleFile.Size = new System.Drawing.Size(96, 23);
            this.butSeleFile.TabIndex = 8;
            this.butSeleFile.Text = "选择下载文件";
            this.butSeleFile.UseVisualStyleBackColor = true;
            this.butSeleFile.Click += new System.EventHandler(this.butSeleFile_Click);
            // 
            // butExport
            // 
            this.butExport.Location = new System.Drawing.Point(263, 8);
            this.butExport.Name = "butExport";
            this.butExport.Size = new System.Drawing.Size(75, 23);
            this.butExport.TabIndex = 7;
            this.butExport.Text = "开始下载";
            this.butExport.UseVisualStyleBackColor = true;
            this.butExport.Click += new System.EventHandler(this.butExport_Click);
            // 
            // butExportSet
            // 
            this.butExportSet.Location = new System.Drawing.Point(182, 8);
            this.butExportSet.Name = "butExportSet";
            this.butExportSet.Size = new System.Drawing.Size(75, 23);
            this.butExportSet.TabIndex = 6;
            this.butExportSet.Text = "下载设置";
            this.butExportSet.UseVisualStyleBackColor = true;
            this.butExportSet.Click += new System.EventHandler(this.butExportSet_Click);
            // 
            // labFileName
            // 
            this.labFileName.AutoSize = true;
            this.labFileName.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.labFileName.Location = new System.Drawing.Point(0, 504);
            this.labFileName.Name = "labFileName";
            this.labFileName.Padding = new System.Windows.Forms.Padding(3);
            this.labFileName.Size = new System.Drawing.Size(59, 18);
            this.labFileName.TabIndex = 16;
            this.labFileName.Text = "FileName";
            // 
            // frmExportView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(734, 522);
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.labFileName);
            this.Controls.Add(this.panel1);
            this.Name = "frmExportView";
            this.Text = "数据下载 ";
            this.Load += new System.EventHandler(this.frmExportView_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
