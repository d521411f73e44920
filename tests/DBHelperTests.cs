using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Text;
using DBHelper;
using DBHelper.DBFLib;
using Utility;
using Xunit;

namespace Tests
{
    public class DBHelperTests : IClassFixture<TestFiles>
    {
        static readonly Encoding gb2312 = Encoding.GetEncoding("gb2312");
        readonly TestFiles files;

        public DBHelperTests(TestFiles files)
        {
            this.files = files;
        }

        [Fact]
        public void TxtHelper_CountsColumnsFromFirstLongLinesAndDropsEmptyRows()
        {
            string file = files.PathOf("goods.txt");
            // The "|||" line holds only empty fields and is dropped, leaving three rows.
            File.WriteAllText(file, "a|b\r\n690001|可乐|瓶\r\n|||\r\n690002|雪碧|瓶|24\r\n", gb2312);

            DataTable dt = new TxtHelper("|").GetDataTable(file);

            // "a|b" is too short to count, so the widest of the next lines gives four columns.
            Assert.Equal(4, dt.Columns.Count);
            Assert.Equal("Column3", dt.Columns[3].ColumnName);
            Assert.Equal(3, dt.Rows.Count);
            Assert.Equal("a", dt.Rows[0][0]);
            Assert.Equal("可乐", dt.Rows[1][1]);
            // "690001|可乐|瓶" has three fields, so its fourth column stays DBNull.
            Assert.Equal(DBNull.Value, dt.Rows[1][3]);
            Assert.Equal("24", dt.Rows[2][3]);
        }

        static List<dbfItem> goodsItems()
        {
            // columnIndex is the source column. -1 maps none, and such a field is written one byte
            // wide, as the next test checks.
            return new List<dbfItem> {
                new dbfItem { columnIndex = 0, columnName = "条码", columnType = "C", columnLength = 13 },
                new dbfItem { columnIndex = -1, columnName = "规格/颜色", columnType = "C", columnLength = 35 },
                new dbfItem { columnIndex = 1, columnName = "名称", columnType = "C", columnLength = 8 },
                new dbfItem { columnIndex = 2, columnName = "价格", columnType = "F", columnLength = 10 },
            };
        }

        static DataTable goodsTable(params string[][] rows)
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("Column0");
            dt.Columns.Add("Column1");
            dt.Columns.Add("Column2");
            foreach (string[] row in rows)
                dt.Rows.Add(row);
            return dt;
        }

        [Fact]
        public void DbfHelper_WritesDbaseFileWithBlankFirstRecord()
        {
            string file = files.PathOf("goods.dbf");
            int count;
            string msg;

            bool ok = new DbfHelper().tableToDbf(goodsTable(new[] { "6901234567890", "可乐", "2.456" }, new[] { "690002", "水", "" }),
                goodsItems(), file, out count, out msg);

            Assert.True(ok, msg);
            // Two data rows are reported, but the file holds three records because a blank one
            // comes first.
            Assert.Equal(2, count);
            byte[] b = File.ReadAllBytes(file);
            // Header: 32 bytes, plus 32 per field, plus the 0x0D end mark, so 32 + 128 + 1 = 161.
            // Record: deletion flag plus field widths, 1 + 13 + 1 + 8 + 10 = 33.
            int headerLength = 32 + 32 * 4 + 1, recordLength = 1 + 13 + 1 + 8 + 10;
            Assert.Equal(0x03, b[0]);
            // Byte 1 is the update year minus 1900.
            Assert.Equal(DateTime.Now.Year - 1900, b[1]);
            Assert.Equal(3, BitConverter.ToInt32(b, 4));
            Assert.Equal(headerLength, BitConverter.ToInt16(b, 8));
            Assert.Equal(recordLength, BitConverter.ToInt16(b, 10));
            // "规格/颜色" is 9 GB2312 bytes, so its 11-byte name slot holds it with a zero after.
            Assert.Equal("规格/颜色", gb2312.GetString(b, 64, 10).TrimEnd('\0'));
            Assert.Equal(0, b[64 + 10]);
            Assert.Equal(new byte[] { (byte)'C', 1 }, new[] { b[64 + 11], b[64 + 16] });
            // The "F" column is stored as type N, width 10, two decimals.
            Assert.Equal(new byte[] { (byte)'N', 10, 2 }, new[] { b[128 + 11], b[128 + 16], b[128 + 17] });
            Assert.Equal(0x0D, b[headerLength - 1]);
            string records = gb2312.GetString(b, headerLength, 3 * recordLength);
            Assert.Equal(new string(' ', recordLength), records.Substring(0, recordLength));
            // Deletion flag, barcode, the one-byte unmapped field, name padded to 8 bytes, then
            // price right-aligned in 10. "2.456" becomes "2.45": it is cut, not rounded.
            Assert.Equal(" 6901234567890 可乐          2.45", gb2312.GetString(b, headerLength + recordLength, recordLength));
            // An empty price is written as blanks.
            Assert.Equal(" 690002        水                ", gb2312.GetString(b, headerLength + 2 * recordLength, recordLength));
            Assert.Equal(headerLength + 3 * recordLength + 1, b.Length);
            // 0x1A marks the end of the file, one byte after the last record.
            Assert.Equal(0x1A, b[b.Length - 1]);
        }

        [Fact]
        public void DbfHelper_ValueLongerThanItsFieldFails()
        {
            int count;
            string msg;

            // A 14-character barcode for a 13-byte field fails the whole export instead of being
            // cut.
            bool ok = new DbfHelper().tableToDbf(goodsTable(new[] { "69012345678901", "可乐", "1" }),
                goodsItems(), files.PathOf("long.dbf"), out count, out msg);

            Assert.False(ok);
            Assert.Contains("DbfDataTruncateException", msg);
        }

        [Fact]
        public void NpoiHelper_ReadsBackSavedSheetAsShownText()
        {
            string xls = files.PathOf("out.xls");
            DataTable dt = goodsTable(new[] { "6901234567890", "可乐", "2.5" });
            // The title takes the first row, so it reads back as data row 0.
            NpoiHelper.SaveToFile("盘点", dt, xls);

            Assert.Equal(new List<string> { "Sheet1" }, new NpoiHelper(xls).GetSheets());
            DataTable back = new NpoiHelper(xls).GetDataTable("Sheet1");
            Assert.Equal(2, back.Rows.Count);
            Assert.Equal("盘点", back.Rows[0][0]);
            Assert.Equal(new object[] { "6901234567890", "可乐", "2.5" }, back.Rows[1].ItemArray);
        }

        [Fact]
        public void NpoiHelper_ReadsNumericBarcodeCellsOfXlsxAndXls()
        {
            string xlsx = files.PathOf("in.xlsx");
            var workbook = new NPOI.XSSF.UserModel.XSSFWorkbook();
            // An empty first sheet checks that GetSheets keeps workbook order.
            workbook.CreateSheet("商品");
            var sheet = workbook.CreateSheet("库存");
            var row = sheet.CreateRow(0);
            row.CreateCell(0).SetCellValue(6901234567890d);
            // Cell 1 is never created and reads back as DBNull.
            row.CreateCell(2).SetCellValue(12.5d);
            using (FileStream fs = File.Create(xlsx))
                workbook.Write(fs);

            Assert.Equal(new List<string> { "商品", "库存" }, new NpoiHelper(xlsx).GetSheets());
            DataTable dt = new NpoiHelper(xlsx).GetDataTable("库存");
            Assert.Equal(new object[] { "6901234567890", DBNull.Value, "12.5" }, dt.Rows[0].ItemArray);

            // Some programs store the General format of an .xls as a custom format entry (index 164).
            string xls = files.PathOf("in.xls");
            var hssf = new NPOI.HSSF.UserModel.HSSFWorkbook();
            var style = hssf.CreateCellStyle();
            style.DataFormat = (short)hssf.Workbook.CreateFormat("General");
            var cell = hssf.CreateSheet("Sheet1").CreateRow(0).CreateCell(0);
            cell.SetCellValue(6901234567890d);
            cell.CellStyle = style;
            using (FileStream fs = File.Create(xls))
                hssf.Write(fs);

            Assert.Equal("6901234567890", new NpoiHelper(xls).GetDataTable("Sheet1").Rows[0][0]);
        }

        string sqliteDb()
        {
            // A new database file per call keeps tests from sharing table t.
            string conn = "Data Source=" + files.PathOf(Guid.NewGuid().ToString("N") + ".db");
            SQLiteHelper.ExecuteNonQuery(conn, CommandType.Text, "create table t(code text, qty integer)");
            return conn;
        }

        [Fact]
        public void SQLiteHelper_InsertsWithParametersAndQueries()
        {
            string conn = sqliteDb();

            // The quote in "a'b" passes through the parameter unchanged.
            int n = SQLiteHelper.ExecuteNonQuery(conn, CommandType.Text, "insert into t values(@code, @qty)",
                new SQLiteParameter("@code", "a'b"), new SQLiteParameter("@qty", 3));

            Assert.Equal(1, n);
            DataTable dt = SQLiteHelper.ExecuteDataTable(conn, CommandType.Text, "select code, qty from t where code=@code",
                new SQLiteParameter("@code", "a'b"));
            Assert.Equal("a'b", dt.Rows[0]["code"]);
            // SQLite integers come back as Int64, hence 3L.
            Assert.Equal(3L, SQLiteHelper.ExecuteScalar(conn, CommandType.Text, "select qty from t"));
        }

        [Fact]
        public void SQLiteHelper_RetriesTwiceThenThrows()
        {
            string conn = sqliteDb();

            // The first statement succeeds on every attempt before the second one fails.
            Assert.Throws<SQLiteException>(() => SQLiteHelper.ExecuteNonQuery(conn, CommandType.Text,
                "insert into t values('x', 1); insert into missing values(1)"));

            // Three rows: the first attempt plus two retries.
            Assert.Equal(3L, SQLiteHelper.ExecuteScalar(conn, CommandType.Text, "select count(*) from t"));
        }

        [Fact]
        public void SQLiteHelper_TransactionKeepsOnlyCommittedRows()
        {
            string conn = sqliteDb();

            SQLiteTransaction rolledBack = SQLiteHelper.GetSQLiteTransaction(conn);
            SQLiteHelper.ExecuteNonQuery(rolledBack, CommandType.Text, "insert into t values('r', 1)");
            rolledBack.Rollback();
            SQLiteTransaction committed = SQLiteHelper.GetSQLiteTransaction(conn);
            SQLiteHelper.ExecuteNonQuery(committed, CommandType.Text, "insert into t values('c', 2)");
            // Exists on the open transaction sees its own uncommitted row.
            Assert.True(SQLiteHelper.Exists(committed, CommandType.Text, "select count(*) from t"));
            // A failed query leaves the transaction to be committed.
            Assert.Throws<SQLiteException>(() => SQLiteHelper.ExecuteReader(committed, CommandType.Text, "select * from missing"));
            committed.Commit();

            // Only 'c' remains, because 'r' was rolled back.
            Assert.Equal("c", SQLiteHelper.ExecuteScalar(conn, CommandType.Text, "select group_concat(code) from t"));
        }

        [Fact]
        public void SystemConfig_KeepsValuesExactlyInItsFile()
        {
            string multiline = "标题\r\n\t第二行;";
            // This writes the real SystemConfig.xml in the work directory, which other tests also
            // use.
            SystemConfig.WriteConfigData("Tests_Text", multiline);
            SystemConfig.WriteConfigData("Tests_Bool", true.ToString());

            Assert.True(File.Exists(Path.Combine(SystemConfig.GetWorkDirectory(), "SystemConfig.xml")));
            // Newlines and tabs written as character references make the value come back exactly.
            Assert.Equal(multiline, SystemConfig.GetConfigData("Tests_Text", ""));
            Assert.True(SystemConfig.GetConfigData("Tests_Bool", false));
            Assert.Equal("默认", SystemConfig.GetConfigData("Tests_Missing", "默认"));
            // Text that is not a bool gives the default.
            Assert.False(SystemConfig.GetConfigData("Tests_Text", false));
        }

        [Fact]
        public void Strings_CutsGb2312BytesAndKeepsColumnPositions()
        {
            // Bytes 0 to 3 are the digits and bytes 4 to 7 are "可乐".
            Assert.Equal("可乐", Strings.bSubstring("6901可乐  瓶", 4, 4));
            // "6901可乐" is 8 bytes, fewer than 4 + 6.
            Assert.Throws<ArgumentOutOfRangeException>(() => Strings.bSubstring("6901可乐", 4, 6));
            Assert.Equal(new List<string> { "", "条码", "", "名称" }, Strings.StringsToList(",条码,,名称", ',', false));
            // " " counts as empty, and the trailing empty item is dropped.
            Assert.Equal(new List<string> { "条码", "名称" }, Strings.StringsToList(",条码, ,名称,", ',', true));
        }
    }
}
