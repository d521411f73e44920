/*
 * Stores and reads records in the data_ams table of a SQLite database file named db in the work
 * directory. A message string is parsed by msgToDataClass into a DataClass through reflection,
 * then writeDB inserts it with parameters and a timestamp. GetList, GetBatchNo and ClearBatchNO
 * query or delete rows, with caller-supplied filter text appended to the SQL. All methods share
 * the connection string built once by the static constructor.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SQLite;
using DBHelper;
using Utility;

namespace WirelessDataManager
{
    public class DBOper
    {
        /// <summary>
        /// Set once in the static constructor and used by every query method; the busy timeout
        /// makes SQLite wait briefly on a locked database instead of failing at once.
        /// </summary>
        private static string connString = "";
        private static string dbFile = "";
        static DBOper()
        {
            dbFile = System.IO.Path.Combine(SystemConfig.GetWorkDirectory(), @"db");
            connString = string.Format("Data Source={0};useUnicode=true;characterEncoding=UTF-8;busy timeout=500;", dbFile);
        }
        /// <summary>
        /// 判断数据库文件存在
        /// </summary>
        public static bool DBExists()
        {
            return System.IO.File.Exists(dbFile);
        }
        /// <summary>
        /// 保存消息
        /// </summary>
        /// <param name="dbStr"></param>
        public static bool writeDB(string dbStr)
        {
            // A null dbStr throws here. The trimmed text is parsed into named fields, and fields
            // absent from the message stay empty strings, so every column still gets a value.
            DataClass dataTemp = msgToDataClass(dbStr.Trim());
            StringBuilder sb = new StringBuilder();
            sb.Append("insert into data_ams(");
            sb.Append("BatchNO,UserID,MenuName,Type,SN,NUM,PRICE,BARCODE,TIME,SHIJIAN,MACHINENO,WEIYIMA,F1,F2,F3,F4,F5,OTHER1,OTHER2,OTHER3,OTHER4,OTHER5,OTHER6,OTHER7,OTHER8,OTHER9,OTHER10,addTime)");
            sb.Append(" values (");
            sb.Append("@BatchNO,@UserID,@MenuName,@Type,@SN,@NUM,@PRICE,@BARCODE,@TIME,@SHIJIAN,@MACHINENO,@WEIYIMA,@F1,@F2,@F3,@F4,@F5,@OTHER1,@OTHER2,@OTHER3,@OTHER4,@OTHER5,@OTHER6,@OTHER7,@OTHER8,@OTHER9,@OTHER10,@addTime)");

            // Parameter names match the placeholders above one to one. TIME has full-width colons
            // turned into ASCII colons, because an ASCII colon cannot travel inside a value:
            // parsing ignores entries with more than one colon. addTime is the local time of the
            // insert.
            SQLiteParameter[] param = {
					new SQLiteParameter("@BatchNO", dataTemp.BATCHNO),
					new SQLiteParameter("@UserID", dataTemp.USERID),
					new SQLiteParameter("@MenuName", dataTemp.MENUNAME),
					new SQLiteParameter("@Type", dataTemp.TYPE),
					new SQLiteParameter("@SN", dataTemp.SN),
					new SQLiteParameter("@NUM", dataTemp.NUM),
					new SQLiteParameter("@PRICE", dataTemp.PRICE),
					new SQLiteParameter("@BARCODE", dataTemp.BARCODE),
					new SQLiteParameter("@TIME", dataTemp.TIME.Replace('：',':')),
					new SQLiteParameter("@SHIJIAN", dataTemp.SHIJIAN),
					new SQLiteParameter("@MACHINENO", dataTemp.MACHINENO),
					new SQLiteParameter("@WEIYIMA", dataTemp.WEIYIMA),
					new SQLiteParameter("@F1", dataTemp.F1),
					new SQLiteParameter("@F2", dataTemp.F2),
					new SQLiteParameter("@F3", dataTemp.F3),
					new SQLiteParameter("@F4", dataTemp.F4),
					new SQLiteParameter("@F5", dataTemp.F5),
					new SQLiteParameter("@OTHER1", dataTemp.OTHER1),
					new SQLiteParameter("@OTHER2", dataTemp.OTHER2),
					new SQLiteParameter("@OTHER3", dataTemp.OTHER3),
					new SQLiteParameter("@OTHER4", dataTemp.OTHER4),
					new SQLiteParameter("@OTHER5", dataTemp.OTHER5),
					new SQLiteParameter("@OTHER6", dataTemp.OTHER6),
					new SQLiteParameter("@OTHER7", dataTemp.OTHER7),
					new SQLiteParameter("@OTHER8", dataTemp.OTHER8),
					new SQLiteParameter("@OTHER9", dataTemp.OTHER9),
					new SQLiteParameter("@OTHER10", dataTemp.OTHER10),
                    new SQLiteParameter("@addTime", DateTime.Now)};
            // Returns true only when exactly one row was inserted.
            return SQLiteHelper.ExecuteNonQuery(DBOper.connString, CommandType.Text, sb.ToString(), param) == 1;
        }
        /// <summary>
        /// Parses semicolon-separated name:value entries in two passes. In the first pass, an entry
        /// whose upper-cased name matches a DataClass property sets it, and Array.Clear nulls that
        /// entry so the second pass skips it. In the second pass, each leftover entry with exactly
        /// one colon fills OTHER1, OTHER2 and so on in order, and its name is discarded; past
        /// OTHER10 no property exists, so the rest are dropped. Entries with no colon or several
        /// colons are ignored in both passes. Example: "sn:12;num:3;color:red;size:L" gives SN=12,
        /// NUM=3, OTHER1=red, OTHER2=L.
        /// </summary>
        public static DataClass msgToDataClass(string dbStr)
        {
            DataClass dataTemp = new DataClass();
            Type t = dataTemp.GetType();
            string[] strArray = dbStr.Split(';');
            for (int i = 0; i < strArray.Length; i++)
            {
                string parName = "";
                string parValue = "";
                string[] tempArray = strArray[i].Split(':');
                if (tempArray.Length == 2)
                {
                    parName = tempArray[0];
                    parValue = tempArray[1];
                    System.Reflection.PropertyInfo propertyInfo = t.GetProperty(parName.ToUpper());
                    if (propertyInfo != null)
                    {
                        propertyInfo.SetValue(dataTemp, parValue, null);
                        Array.Clear(strArray, i, 1);
                    }
                }
            }
            // iOther advances only when a value is stored, so the spare slots fill without gaps.
            int iOther = 1;
            for (int i = 0; i < strArray.Length; i++)
            {
                if (strArray[i] != null)
                {
                    string parName = "OTHER" + iOther;
                    string parValue = "";
                    string[] tempArray = strArray[i].Split(':');
                    if (tempArray.Length == 2)
                    {
                        parValue = tempArray[1];
                        System.Reflection.PropertyInfo propertyInfo = t.GetProperty(parName);
                        if (propertyInfo != null)
                        {
                            propertyInfo.SetValue(dataTemp, parValue, null);
                            iOther += 1;
                        }
                    }
                }
            }
            return dataTemp;
        }
        /// <summary>
        /// 获取数据表数据
        /// </summary>
        public static DataTable GetList(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            // Columns come back under display aliases, so callers reading the returned table must
            // use the alias names.
            strSql.Append(@"
select BatchNO as '批号',userid as '用户ID', menuname as '菜单名',sn as '序列号',num as '数量',price as '价格',barcode as '条码',time as '时间',shijian as '时间1',
machineno as '机器码',weiyima as '唯一码',f1,f2,f3,f4,f5,other1 as '其他1',other2 as '其他2',other3 as '其他3',other4 as '其他4',other5 as '其他5',other6 as '其他6',
other7 as '其他7',other8 as '其他8',other9 as '其他9',other10 as '其他10',addTime as '上传时间'
 from data_ams");
            // A null strWhere throws on Trim. Blank text returns every row; otherwise the text is
            // appended verbatim as the where condition.
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            return SQLiteHelper.ExecuteDataTable(DBOper.connString, CommandType.Text, strSql.ToString());
        }
        /// <summary>
        /// 获取批号记录
        /// </summary>
        public static DataTable GetBatchNo()
        {
            StringBuilder strSql = new StringBuilder();
            // Grouping by BatchNO yields one row per distinct batch number.
            strSql.Append("select BatchNO from data_ams group by BatchNO");
            return SQLiteHelper.ExecuteDataTable(DBOper.connString, CommandType.Text, strSql.ToString());
        }
        /// <summary>
        /// 清除批号记录
        /// </summary>
        public static void ClearBatchNO(string where)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from data_ams ");
            // With a null or empty where, the statement has no condition and deletes every row in
            // the table.
            if (!string.IsNullOrEmpty(where))
            {
                strSql.Append(" where ");
                strSql.Append(@where);
            }
            SQLiteHelper.ExecuteNonQuery(DBOper.connString, CommandType.Text, strSql.ToString());
        }
    }
}
