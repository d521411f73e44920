using System;
using System.Globalization;

namespace DBHelper.DBFLib
{
    /// <summary>
    /// 一条记录: 删除标记加各字段的定长字节; RecordIndex 为 -1 时写入即追加
    /// </summary>
    public class DbfRecord
    {
        private DbfHeader header;
        internal byte[] data;
        public int RecordIndex = -1;
        /// <summary>
        /// 数值超出小数位时截去多余小数, 否则抛出 DbfDataTruncateException
        /// </summary>
        public bool AllowDecimalTruncate = false;

        public DbfRecord(DbfHeader header)
        {
            this.header = header;
            // The buffer is sized from the columns present now. Columns added later are not
            // covered.
            data = new byte[header.RecordLength];
            Clear();
        }

        public void Clear()
        {
            // Filling with spaces also sets byte 0 to ' ', which marks the record as not deleted.
            for (int i = 0; i < data.Length; i++)
                data[i] = (byte)' ';
            RecordIndex = -1;
        }

        public string this[int index]
        {
            set
            {
                DbfColumn column = header.Columns[index];
                string text = value ?? "";
                // Null or blank numbers stay all spaces.
                if (column.ColumnType == DbfColumn.DbfColumnType.Number && text.Trim() != "")
                    text = formatNumber(column, text.Trim());
                byte[] bytes = DbfFile.Encoding.GetBytes(text);
                // Length is checked in GB2312 bytes, so a 35-byte field holds at most 17 Chinese
                // characters.
                if (bytes.Length > column.Length)
                    throw new DbfDataTruncateException("字段 " + column.Name + " 的值超长: " + text);
                for (int i = 0; i < column.Length; i++)
                    data[column.DataAddress + i] = (byte)' ';
                //字符左对齐, 数值右对齐
                int start = column.ColumnType == DbfColumn.DbfColumnType.Number ? column.Length - bytes.Length : 0;
                Array.Copy(bytes, 0, data, column.DataAddress + start, bytes.Length);
            }
        }

        private string formatNumber(DbfColumn column, string text)
        {
            // Uses "." as the decimal point with no thousands separators, so "1,5" throws
            // FormatException.
            decimal number = decimal.Parse(text, NumberStyles.Float, CultureInfo.InvariantCulture);
            decimal scale = (decimal)Math.Pow(10, column.DecimalCount);
            // With DecimalCount 2, "3.14159" becomes 3.14. That differs from the input, so it
            // throws unless truncation is allowed. Negative values truncate toward zero.
            decimal truncated = decimal.Truncate(number * scale) / scale;
            if (truncated != number && !AllowDecimalTruncate)
                throw new DbfDataTruncateException("字段 " + column.Name + " 的小数位超长: " + text);
            // Pads to the fixed decimals, so "3" becomes "3.00" before right alignment.
            return truncated.ToString("F" + column.DecimalCount, CultureInfo.InvariantCulture);
        }
    }
}
