using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using WirelessDataManager;

namespace WirelessDataManagerExample
{
    /// <summary>
    /// WirelessDataManager 示例: 像采集器的 AMS_DATA 消息那样保存记录, 列出批号, 导出一批, 关闭对话框后清除该批
    /// </summary>
    static class Program
    {
        /// <summary>
        /// Windows Forms dialogs need a single-threaded apartment.
        /// </summary>
        [STAThread]
        static void Main()
        {
            DBOper.writeDB("BatchNO:B1;UserID:u1;BARCODE:6901234567890;NUM:2;TIME:12：30");
            DBOper.writeDB("BatchNO:B1;UserID:u1;BARCODE:6902000000017;NUM:1;TIME:12：31;COLOR:红");

            foreach (DataRow row in DBOper.GetBatchNo().Rows)
                Console.WriteLine("批号: " + row["BatchNO"]);

            // GetList takes a filter on the stored columns; here it selects only batch B1.
            DataTable dt = DBOper.GetList("BatchNO='B1'");
            Console.WriteLine("B1: " + dt.Rows.Count + " 条记录");

            frmExport frm = new frmExport();
            frm.dt = dt;
            frm.dataColumnShowList = new List<string>();
            foreach (DataColumn column in dt.Columns)
                frm.dataColumnShowList.Add(column.ColumnName);
            Application.EnableVisualStyles();
            frm.ShowDialog();

            // Runs only after the export dialog has closed, since ShowDialog blocks until then.
            DBOper.ClearBatchNO("BatchNO='B1'");
            Console.WriteLine("已清除批号 B1");
        }
    }
}
