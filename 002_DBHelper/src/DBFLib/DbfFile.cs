using System.IO;
using System.Text;

namespace DBHelper.DBFLib
{
    /// <summary>
    /// 写 dBASE III (.dbf) 文件, 字段名和文本采用 GB2312
    /// </summary>
    public class DbfFile
    {
        internal static readonly Encoding Encoding = Encoding.GetEncoding("gb2312");
        private FileStream stream;
        private DbfHeader header = new DbfHeader();
        private bool headerWritten = false;

        public DbfHeader Header
        {
            get { return header; }
        }

        public void Open(string filename, FileMode mode)
        {
            stream = new FileStream(filename, mode, FileAccess.ReadWrite);
        }

        /// <summary>
        /// 写入记录: RecordIndex 为 -1 时追加, 否则改写该记录; clearAfterWrite 写后清空以便下一行使用
        /// </summary>
        public void Write(DbfRecord record, bool clearAfterWrite = false)
        {
            // The header is first written with the count at that moment. WriteHeader must be
            // called again after the last record to store the final count and the end marker.
            if (!headerWritten)
                WriteHeader();
            if (record.RecordIndex < 0)
                record.RecordIndex = header.RecordCount++;
            // With 3 columns of 10, 8 and 20 bytes: header 129, record 39, so record 2 starts at
            // 129 + 2*39 = 207.
            stream.Seek(header.HeaderLength + (long)record.RecordIndex * header.RecordLength, SeekOrigin.Begin);
            stream.Write(record.data, 0, record.data.Length);
            if (clearAfterWrite)
                record.Clear();
        }

        /// <summary>
        /// 写入文件头(含当前记录数)和文件结束标记
        /// </summary>
        public void WriteHeader()
        {
            header.Write(stream);
            headerWritten = true;
            long end = header.HeaderLength + (long)header.RecordCount * header.RecordLength;
            stream.Seek(end, SeekOrigin.Begin);
            stream.WriteByte(0x1A);
            // This truncates anything past the marker, such as leftovers from a longer earlier
            // file.
            stream.SetLength(end + 1);
        }

        public void Close()
        {
            if (stream != null)
            {
                stream.Close();
                stream = null;
            }
        }
    }
}
