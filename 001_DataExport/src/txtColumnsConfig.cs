/*
 * Reads a fixed-width layout for .txt files from txtColumnsConfig.txt in the work directory and
 * uses it to cut each line into columns. Each valid line of that file, written as start and length
 * separated by a comma, defines one column in file order. Use only reports whether the file
 * exists; ExportData and frmExportView check it to choose this reader over separator splitting.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Data;
using Utility;
namespace DataExport
{
    public class txtColumnsConfig
    {
        /// <summary>
        /// 如果配置文件存在，则采用
        /// </summary>
        public bool Use
        {
            get { return use; }
        }
        string ConfigFile = "txtColumnsConfig.txt";
        List<txtCCItem> tccItems = new List<txtCCItem>();
        bool use = false;

        public txtColumnsConfig()
        {
            string ccpath = Path.Combine(Utility.SystemConfig.GetWorkDirectory(), ConfigFile);
            // Use turns true as soon as the file exists, even when no line in it is valid; the
            // table then has no columns.
            use = File.Exists(ccpath);
            if (!use) return;
            string[] configs = File.ReadAllLines(ccpath);
            foreach (string s in configs)
            {
                txtCCItem cci = new txtCCItem(s);
                if (cci.Valid())
                    tccItems.Add(cci);
            }
        }

        public DataTable GetDataTable(string file)
        {
            DataTable dt = GetDataTableTemp();
            List<string> lines = new DBHelper.TxtHelper("").GetLines(file);
            foreach (string linestr in lines)
            {
                if (string.IsNullOrEmpty(linestr)) continue;
                try
                {
                    DataRow dr = dt.NewRow();
                    for (int col = 0; col < tccItems.Count; col++)
                    {
                        // Columns follow the order of the layout lines. A line whose cut throws is
                        // dropped, and reading continues with the next one.
                        dr[col] = Utility.Strings.bSubstring(linestr, tccItems[col].begin, tccItems[col].length);
                    }
                    dt.Rows.Add(dr);
                }
                catch
                {
                }
            }
            return dt;
        }

        /// <summary>
        /// 根据给定的配置信息，得到一个临时的数据集
        /// 其数据类型默认是sting
        /// </summary>
        /// <returns></returns>
        private DataTable GetDataTableTemp()
        {
            DataTable dt = new DataTable();
            for (int col = 0; col < tccItems.Count; col++)
            {
                // Named Column0, Column1 and so on, all of type string.
                dt.Columns.Add("Column" + col.ToString());
            }
            return dt;
        }
    }
    class txtCCItem
    {
        public int begin = 0;
        public int length = 0;
        public txtCCItem(string str)
        {
            string[] values = str.Split(',');
            if (values.Length == 2)
            {
                int index = 0;
                int len = 0;
                // A line such as "5,10" gives begin 5 and length 10; anything else keeps 0 and 0.
                if (int.TryParse(values[0], out index) && int.TryParse(values[1], out len))
                {
                    begin = index;
                    length = len;
                }
            }
        }

        public bool Valid()
        {
            // Only 0 and 0 is rejected, so "0,12" passes.
            if (begin == 0 && length == 0) return false;
            return true;
        }
    }
}
