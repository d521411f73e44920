using System;

namespace DBHelper.DBFLib
{
    /// <summary>
    /// dBASE III 字段描述: 名称最多10字节(GB2312), 类型, 长度, 小数位
    /// </summary>
    public class DbfColumn
    {
        public enum DbfColumnType
        {
            Character,
            Number
        }

        public string Name;
        public DbfColumnType ColumnType;
        public int Length;
        public int DecimalCount;
        /// <summary>
        /// 字段在记录中的起始字节(第0字节为删除标记)
        /// </summary>
        public int DataAddress;

        public DbfColumn(string name, DbfColumnType type, int length, int decimalCount)
        {
            // The limit counts bytes, not characters. "条码" is 4 bytes, but a six-character Chinese
            // name is 12 bytes and is rejected.
            if (DbfFile.Encoding.GetByteCount(name) > 10)
                throw new ArgumentException("字段名超过10字节: " + name);
            Name = name;
            ColumnType = type;
            Length = length;
            DecimalCount = decimalCount;
        }
    }
}
