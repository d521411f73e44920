/*
 * Converts a user's data file (.txt, .csv, .xls or .xlsx) into a DBF file. Both export methods
 * first check the source path. They then find which source column the comma-separated column list
 * maps to 条码 and read the file through loadData. They sort the rows by that column and pass the
 * sorted copy, with the layout from GetDbfColumns, to DbfHelper.tableToDbf. ExportDBF writes a
 * fixed file name under the directory given to the constructor, while ExportDBFExt writes to a
 * path the caller supplies. Failures come back as false with the reason in msg rather than as
 * exceptions.
 */
using System;
using System.IO;
using System.Data;
using DBHelper.DBFLib;
using System.Collections.Generic;
using DBHelper;
using Utility;
namespace DataExport
{
    /// <summary>
   /// 向联机下载列表正式导出
   /// </summary>
    public class ExportData
    {
        /// <summary>
        /// 导出保存文件名信息
        /// </summary>
        public class FileInfo
        {
            string fileDirector_="";
            string fileName_="";
            /// <summary>
            /// Pairs a directory with a file name as two separate strings; nothing here joins or
            /// checks them. Inside ExportData the name FileInfo refers to this nested type, not to
            /// System.IO.FileInfo.
            /// </summary>
            public FileInfo(string filedir, string filename)
            {
                fileDirector_ = filedir;
                fileName_ = filename;
            }
            public string FileDirector
            {
                get { return fileDirector_; }
                set { fileDirector_ = value; }
            }
            public string FileName
            {
                get { return fileName_; }
                set { fileName_ = value; }
            }
        }

        /// <summary>
        /// Fixed output name that ExportDBF combines with exportRootDirector; ExportDBFExt does not
        /// use it.
        /// </summary>
        internal const string syrorenDBFFileName = "zalravex.dbf";
        /// <summary>
        /// 中转目录
        /// </summary>
        string exportRootDirector = "";
        /// <summary>
        /// Fixed DBF layout: GetDbfColumns makes one DBF field per name here, in this order,
        /// whatever the user's list contains.
        /// </summary>
        string DbfColumnListDefStr="条码,编码,名称,规格/颜色,单位/尺码,进价,发价,零售价,库存,供应商";
        /// <summary>
        /// GB2312 code page, created once per instance and exposed read-only through fileEncoding.
        /// </summary>
        System.Text.Encoding fileEncoding_=System.Text.Encoding.GetEncoding("gb2312");
        public System.Text.Encoding fileEncoding
        {
            get { return fileEncoding_; }
        }

        public ExportData(string device)
        {
            exportRootDirector = device;
        }
   
        /// <summary>
        /// 导出保存到dbf格式aiasen文件当中
        /// </summary>
        /// <param name="filename"></param>
        public bool ExportDBF(string filename,string DbfColumnList, out string msg)
        {
            msg = "";
            bool re = false;
            try
            {
                if (string.IsNullOrEmpty(filename))
                {
                    msg = "未设置";
                    return re;
                }

                if (!System.IO.File.Exists(filename))
                {
                    msg = "文件不存在 ";
                    return re;
                }
                //根据用户的设置得到排序规则
                string sortRule="";
                string[] DbfColumns;
                // Position i in the list names the role of source column i, so the entry equal to
                // 条码 after trimming picks the sort column. For example "编码, 条码 ,名称" matches at
                // index 1 and gives sortRule "Column1". With no 条码 entry sortRule stays empty and
                // the rows keep file order.
                DbfColumns = DbfColumnList.Split(',');
                for (int i = 0; i < DbfColumns.Length;i++)
                {
                    if (DbfColumns[i].Trim() == "条码")
                    {
                        sortRule = "Column" + i;
                        break;
                    }
                }
                DataTable dt = loadData(filename);
                // The sort key assumes the loaded table names its columns Column0, Column1 and so
                // on, as txtColumnsConfig does; a name the table lacks makes the assignment throw,
                // which the catch below turns into msg.
                dt.DefaultView.Sort = sortRule;
                // ToTable copies the rows in view order, so the DBF writer receives them already
                // sorted.
                DataTable dt1 = dt.DefaultView.ToTable();///排序后的表格
                string savefilename = Path.Combine(exportRootDirector, syrorenDBFFileName);
                int cc = 0;
               // The count of rows written is discarded, and the helper's message replaces msg.
               re = new DbfHelper().tableToDbf(dt1, GetDbfColumns(DbfColumnList), savefilename, out cc, out msg);
            }
            catch (Exception ex)
           {
                // Any exception, including a null column list or an unreadable file, becomes false
                // with the full exception text in msg.
                re = false;
                msg = ex.ToString();
           }
            return re;
        }
        ///<summary>
        /// 导出保存到dbf格式aiasen文件当中。指定dbf文件名
        /// </summary>
        /// <param name="filename"></param>
        public bool ExportDBFExt(string filename, string dbffilename, string DbfColumnList, out string msg)
        {
            // Same steps as ExportDBF; only the destination differs, taken from dbffilename, which
            // is not checked here.
            msg = "";
            bool re = false;
            try
            {
                if (string.IsNullOrEmpty(filename))
                {
                    msg = "未设置";
                    return re;
                }

                if (!System.IO.File.Exists(filename))
                {
                    msg = "文件不存在 ";
                    return re;
                }
                //根据用户的设置得到排序规则
                string sortRule = "";
                string[] DbfColumns;
                DbfColumns = DbfColumnList.Split(',');
                for (int i = 0; i < DbfColumns.Length; i++)
                {
                    if (DbfColumns[i].Trim() == "条码")
                    {
                        sortRule = "Column" + i;
                        break;
                    }
                }
                DataTable dt = loadData(filename);
                dt.DefaultView.Sort = sortRule;
                DataTable dt1 = dt.DefaultView.ToTable();///排序后的表格
                int cc = 0;
                re = new DbfHelper().tableToDbf(dt1, GetDbfColumns(DbfColumnList), dbffilename, out cc, out msg);
            }
            catch (Exception ex)
            {
                re = false;
                msg = ex.ToString();
            }
            return re;
        }
        /// <summary>
        /// 根据用户的设置得到导出文件对应的列信息
        /// </summary>
        /// <param name="DbfColumnList"></param>
        /// <returns></returns>
        private List<dbfItem> GetDbfColumns(string DbfColumnList)
        {
            // The layout comes from DbfColumnListDefStr, not from the user's list; the user's list
            // only says which source column feeds each field. With "编码,条码", the field 条码 gets
            // columnIndex 1 and 编码 gets 0, while 供应商, absent from the list, keeps -1.
            List<dbfItem> dis = new List<dbfItem>();
            string[] dbfcolumns = DbfColumnListDefStr.Split(',');
            string[] filecolumns = DbfColumnList.Split(',');
            for (int i = 0; i < dbfcolumns.Length; i++)
            {
                string val=dbfcolumns[i].Trim();
                if (!string.IsNullOrEmpty(val))
                {
                    dbfItem di = new dbfItem();
                    di.columnIndex = -1;
                    for(int j=0;j<filecolumns.Length;j++)//寻找对应的excel列
                    {
                        // Matching is exact on the untrimmed entry; the sort loop in the export
                        // methods trims, this loop does not.
                        if (val == filecolumns[j])
                        {
                            di.columnIndex = j;
                            break;
                        }
                    }
                    di.columnKey=di.columnName=di.columnValue=val;
                    // Type and width are chosen by name: 条码 becomes a 40-wide character field, and
                    // any name without its own branch becomes a 35-wide character field.
                    if (val == "数量")
                    {
                        di.columnType = "N";
                        di.columnLength = 10;
                    }
                    else if (val == "价格")
                    {
                        di.columnType = "F";
                        di.columnLength = 10;
                    }
                    else if (val == "金额")
                    {
                        di.columnType = "F";
                        di.columnLength = 10;
                    }
                    else if (val == "条码")
                    {
                        di.columnType = "C";
                        di.columnLength = 40;
                    }
                    else
                    {
                        di.columnType = "C";
                        di.columnLength = 35;
                    }
                    dis.Add(di);
                }
            }
            return dis;
        }
        /// <summary>
        /// 根据数据文件的类型
        /// 得到相应的DataTable数据表
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        private DataTable loadData(string filename)
        {
            // The reader is chosen by extension, compared in upper case so .Txt or .XLSX also
            // match; any other extension returns an empty table with no columns. A .txt file is
            // cut by fixed widths when txtColumnsConfig.txt exists, otherwise split on the
            // DataExport_TxtSymbol separator (default comma), which .csv always uses. Excel reads
            // the sheet named by DataExport_ExcelSheet.
            DataTable dt = new DataTable();
            string filetype = Path.GetExtension(filename);
            string TxtSymbol;
            if (filetype.ToUpper() == ".TXT")
            {
                if (!new txtColumnsConfig().Use)
                {
                    TxtSymbol = SystemConfig.GetConfigData("DataExport_TxtSymbol", ",");
                    dt = new DBHelper.TxtHelper(TxtSymbol).GetDataTable(filename);
                }
                else
                {
                    dt = new txtColumnsConfig().GetDataTable(filename);
                }
            }
            else if (filetype.ToUpper() == ".CSV")
            {
                TxtSymbol = SystemConfig.GetConfigData("DataExport_TxtSymbol", ",");
                dt = new DBHelper.TxtHelper(TxtSymbol).GetDataTable(filename);
            }
            else if (filetype.ToUpper() == ".XLS" || filetype.ToUpper() == ".XLSX")///excel2007
            {
                string ExcelSheet = Utility.SystemConfig.GetConfigData("DataExport_ExcelSheet", "");
                dt = new DBHelper.NpoiHelper(filename).GetDataTable(ExcelSheet);
            }
            return dt;
        }

    }  
}
