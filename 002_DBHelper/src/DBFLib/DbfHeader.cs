using System;
using System.Collections.Generic;
using System.IO;

namespace DBHelper.DBFLib
{
    /// <summary>
    /// dBASE III 文件头: 版本, 日期, 记录数, 文件头长度, 记录长度, 字段描述
    /// </summary>
    public class DbfHeader
    {
        public List<DbfColumn> Columns = new List<DbfColumn>();
        public int RecordCount = 0;

        public void AddColumn(DbfColumn column)
        {
            // The offset is the record length before adding. The first column starts at byte 1,
            // after the deletion flag. Add all columns before creating records.
            column.DataAddress = RecordLength;
            Columns.Add(column);
        }

        public int HeaderLength
        {
            // That is a 32-byte file header, 32 bytes per field, and a 0x0D terminator. Three
            // columns give 129.
            get { return 32 + 32 * Columns.Count + 1; }
        }

        public int RecordLength
        {
            get
            {
                int length = 1;
                foreach (DbfColumn column in Columns)
                    length += column.Length;
                return length;
            }
        }

        public void Write(Stream stream)
        {
            byte[] buf = new byte[HeaderLength];
            DateTime now = DateTime.Now;
            buf[0] = 0x03;
            // The year is stored as an offset from 1900 in one byte.
            buf[1] = (byte)(now.Year - 1900);
            buf[2] = (byte)now.Month;
            buf[3] = (byte)now.Day;
            // BitConverter follows host byte order. The layout expects little-endian.
            BitConverter.GetBytes(RecordCount).CopyTo(buf, 4);
            // Header and record lengths must fit in 16 bits.
            BitConverter.GetBytes((short)HeaderLength).CopyTo(buf, 8);
            BitConverter.GetBytes((short)RecordLength).CopyTo(buf, 10);
            buf[29] = 0x7A; //代码页 936 (GB2312)
            for (int i = 0; i < Columns.Count; i++)
            {
                DbfColumn column = Columns[i];
                int pos = 32 + 32 * i;
                // The 10-byte name check keeps this within the descriptor. The unused name bytes
                // stay zero.
                DbfFile.Encoding.GetBytes(column.Name, 0, column.Name.Length, buf, pos);
                buf[pos + 11] = (byte)(column.ColumnType == DbfColumn.DbfColumnType.Number ? 'N' : 'C');
                // A field length is one byte, so it must be at most 255.
                buf[pos + 16] = (byte)column.Length;
                buf[pos + 17] = (byte)column.DecimalCount;
            }
            buf[HeaderLength - 1] = 0x0D;
            stream.Seek(0, SeekOrigin.Begin);
            stream.Write(buf, 0, buf.Length);
        }
    }
}
