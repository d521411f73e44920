using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using DBHelper;
using DBHelper.DBFLib;

namespace DBHelperExample
{
    /// <summary>
    /// DBHelper 示例: 用 TxtHelper 读取 .csv, 用 DbfHelper 写成 .dbf
    /// </summary>
    class Program
    {
        static void Main(string[] args)
        {
            // Without an argument, goods.csv next to the executable is used.
            string csv = args.Length > 0 ? args[0] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "goods.csv");
            // The output sits beside the input with the same name, and an existing .dbf is
            // replaced.
            string dbf = Path.ChangeExtension(csv, ".dbf");

            TxtHelper txt = new TxtHelper(",");
            txt.SetFileEncoding("utf-8");
            DataTable dt = txt.GetDataTable(csv);
            Console.WriteLine("读取 " + csv + ": " + dt.Rows.Count + " 行, " + dt.Columns.Count + " 列");

            // columnIndex is the DataTable column position. Every field is "C", so prices are
            // copied as text. A name like "零售价" is 6 GB2312 bytes, within the 10-byte limit.
            List<dbfItem> items = new List<dbfItem> {
                new dbfItem { columnIndex = 0, columnName = "条码", columnType = "C", columnLength = 40 },
                new dbfItem { columnIndex = 1, columnName = "名称", columnType = "C", columnLength = 35 },
                new dbfItem { columnIndex = 2, columnName = "零售价", columnType = "C", columnLength = 35 },
            };
            int count;
            string msg;
            if (new DbfHelper().tableToDbf(dt, items, dbf, out count, out msg))
                Console.WriteLine("已写入 " + Path.GetFullPath(dbf) + ": " + count + " 条记录(另有空白的第0条), " + new FileInfo(dbf).Length + " 字节");
            else
                Console.WriteLine("写入失败: " + msg);
        }
    }
}
