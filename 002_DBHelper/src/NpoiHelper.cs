using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;

namespace DBHelper
{
    /// <summary>
    /// 用 NPOI 读写 Excel(.xls/.xlsx), 不依赖 OLEDB
    /// </summary>
    public class NpoiHelper
    {
        public string filePath;

        public NpoiHelper(string filename)
        {
            this.filePath = filename;
        }

        /// <summary>
        /// The workbook is read in full while the stream is open, so it stays usable after the
        /// stream closes. FileShare.ReadWrite lets a file that another program holds open for
        /// writing still be read.
        /// </summary>
        private IWorkbook open()
        {
            using (FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                return WorkbookFactory.Create(fs);
            }
        }

        /// <summary>
        /// 按工作簿中的顺序返回工作表名
        /// </summary>
        public List<string> GetSheets()
        {
            List<string> sheets = new List<string>();
            IWorkbook workbook = open();
            for (int i = 0; i < workbook.NumberOfSheets; i++)
                sheets.Add(workbook.GetSheetName(i));
            return sheets;
        }

        /// <summary>
        /// 工作表的所有行(含第一行)作为数据, 列名 Column0, Column1 …, 单元格取其显示的文本
        /// </summary>
        public DataTable GetDataTable(string sheetname)
        {
            IWorkbook workbook = open();
            ISheet sheet = workbook.GetSheet(sheetname);
            // Invariant culture keeps "." as the decimal point on any machine, and the evaluator
            // makes formula cells show their computed value.
            DataFormatter formatter = new DataFormatter(CultureInfo.InvariantCulture);
            IFormulaEvaluator evaluator = workbook.GetCreationHelper().CreateFormulaEvaluator();
            DataTable dt = new DataTable();
            // Missing rows are skipped, so table rows do not keep sheet row numbers.
            for (int r = sheet.FirstRowNum; r <= sheet.LastRowNum; r++)
            {
                IRow row = sheet.GetRow(r);
                if (row == null) continue;
                // LastCellNum is one past the last cell, so a row ending at index 2 needs three
                // columns. Columns only grow, and earlier narrower rows keep DBNull in the added
                // ones.
                while (dt.Columns.Count < row.LastCellNum)
                    dt.Columns.Add("Column" + dt.Columns.Count);
                DataRow dr = dt.NewRow();
                for (int c = 0; c < row.LastCellNum; c++)
                {
                    ICell cell = row.GetCell(c);
                    // A cell that was never created stays DBNull, not "".
                    if (cell == null) continue;
                    //常规格式的数值(如条码)按完整数字取, 不用科学计数法
                    if (cell.CellType == CellType.Numeric && string.Equals(cell.CellStyle.GetDataFormatString(), "General", System.StringComparison.OrdinalIgnoreCase))
                        dr[c] = cell.NumericCellValue.ToString(CultureInfo.InvariantCulture);
                    else
                        dr[c] = formatter.FormatCellValue(cell, evaluator);
                }
                dt.Rows.Add(dr);
            }
            return dt;
        }

        /// <summary>
        /// 保存为 .xls: 标题不为空时写在第一行, 其后是表中的各行
        /// </summary>
        public static void SaveToFile(string title, DataTable dt, string filename)
        {
            HSSFWorkbook workbook = new HSSFWorkbook();
            ISheet sheet = workbook.CreateSheet("Sheet1");
            int r = 0;
            if (!string.IsNullOrEmpty(title))
                sheet.CreateRow(r++).CreateCell(0).SetCellValue(title);
            foreach (DataRow dr in dt.Rows)
            {
                IRow row = sheet.CreateRow(r++);
                // Every value is written as a text cell, so GetDataTable reads it back unchanged.
                // DBNull is written as "".
                for (int c = 0; c < dt.Columns.Count; c++)
                    row.CreateCell(c).SetCellValue(dr[c].ToString());
            }
            // FileMode.Create replaces an existing file.
            using (FileStream fs = new FileStream(filename, FileMode.Create, FileAccess.Write))
            {
                workbook.Write(fs);
            }
        }
    }
}
