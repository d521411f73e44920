using System;
using System.Collections;
using System.Data;
using System.Data.SQLite;

namespace DBHelper
{
    /// <summary>
    /// Static helpers over System.Data.SQLite. Overloads taking a connection string open and
    /// dispose their own connection. Overloads taking a connection open it if needed and leave it
    /// closed. Overloads taking a transaction leave its connection open for the caller.
    /// </summary>
    public class SQLiteHelper
    {
        
        /// <summary>
        /// The synchronized wrapper makes single reads and writes thread-safe. It does not make a
        /// read followed by a write atomic.
        /// </summary>
        static Hashtable parmCache = System.Collections.Hashtable.Synchronized(new Hashtable());

        #region Cache Paramers

        
        /// <summary>
        /// Stores the array reference as given and replaces any earlier entry under the same key.
        /// Later edits to that array show up in the cache, so the stored instances serve only as
        /// templates for GetCachedParameters.
        /// </summary>
        public static void CacheParameters(string cacheKey, params SQLiteParameter[] cmdParms)
        {
            parmCache[cacheKey] = cmdParms;
        }

        /// <summary>
        /// 获取缓存的参数副本
        /// </summary>
        /// <param name="cacheKey">缓存键</param>
        /// <returns>参数副本,未缓存时返回null</returns>
        public static SQLiteParameter[] GetCachedParameters(string cacheKey)
        {
            // A missing key gives null from the Hashtable rather than throwing, and the cast of
            // null succeeds.
            SQLiteParameter[] cachedParms = (SQLiteParameter[])parmCache[cacheKey];

            if (cachedParms == null)
                return null;

            // Each call returns fresh clones, so callers can set values and add them to a command
            // without touching the cached templates or one another's copies. Cloning goes through
            // ICloneable.
            SQLiteParameter[] clonedParms = new SQLiteParameter[cachedParms.Length];

            for (int i = 0, j = cachedParms.Length; i < j; i++)
                clonedParms[i] = (SQLiteParameter)((ICloneable)cachedParms[i]).Clone();

            return clonedParms;
        }


        #endregion

        #region 对于事物管理开放

        /// <summary>
        /// 初始化一个SQLite数据库连接事物
        /// </summary>
        /// <param name="connectionString">数据库连接字符串</param>
        /// <returns></returns>
        public static SQLiteTransaction GetSQLiteTransaction(string connectionString)
        {
            // The connection opened here belongs to the returned transaction. Nothing in this
            // class closes it, so the caller must commit or roll back and then close that
            // connection.
            SQLiteConnection conn = new SQLiteConnection(connectionString);
            conn.Open();
            return conn.BeginTransaction();
        }

        #endregion



         #region DataSet 查询

        /// <summary>
        /// 执行查询
        /// </summary>
        /// <param name="connection">SQLite连接</param>
        /// <param name="commandType">CommandType参数</param>
        /// <param name="commandText">执行语句</param>
        /// <returns></returns>
        public static DataSet ExecuteDataset(SQLiteConnection connection, CommandType commandType, string commandText)
        {
            // The cast passes a null array, which PrepareCommand treats as no parameters.
            return ExecuteDataset(connection, commandType, commandText, (SQLiteParameter[])null);
        }

        /// <summary>
        /// 执行查询
        /// </summary>
        /// <param name="connectionString">数据库连接字符串</param>
        /// <param name="commandType">CommandType参数</param>
        /// <param name="commandText">执行语句</param>
        /// <returns></returns>
        public static DataSet ExecuteDataset(string connectionString, CommandType commandType, string commandText)
        {
            return ExecuteDataset(connectionString, commandType, commandText, (SQLiteParameter[])null);
        }

        /// <summary>
        /// 执行查询并返回数据集
        /// </summary>
        /// <param name="connection">SQLite连接</param>
        /// <param name="commandType">CommandType参数</param>
        /// <param name="commandText">执行语句</param>
        /// <param name="commandParameters">SQLite参数</param>
        /// <returns></returns>
        public static DataSet ExecuteDataset(SQLiteConnection connection, CommandType commandType, string commandText, params SQLiteParameter[] commandParameters)
        {
            // PrepareCommand opens the connection if needed. After the fill the connection is
            // closed, even if the caller passed it in already open, so a caller reusing it depends
            // on the next PrepareCommand reopening it.
            SQLiteCommand cmd = new SQLiteCommand();
            PrepareCommand(cmd, connection, (SQLiteTransaction)null, commandType, commandText, commandParameters);
            SQLiteDataAdapter da = new SQLiteDataAdapter(cmd);
            DataSet ds = new DataSet();
            da.Fill(ds);
            // Clearing detaches the caller's parameter objects from this command once they are no
            // longer needed.
            cmd.Parameters.Clear();
            if (cmd.Connection.State == ConnectionState.Open)
            {
                cmd.Connection.Close();
            }
            da.Dispose();
            cmd.Dispose();
            return ds;
        }

        /// <summary>
        ///  执行查询并返回数据集
        /// </summary>
        /// <param name="connectionString"></param>
        /// <param name="commandType"></param>
        /// <param name="commandText"></param>
        /// <param name="commandParameters"></param>
        /// <returns></returns>
        public static DataSet ExecuteDataset(string connectionString, CommandType commandType, string commandText, params SQLiteParameter[] commandParameters)
        {
            // The inner overload has already closed the connection, and disposing it again at the
            // end of the using block is harmless.
            using (SQLiteConnection conn = new SQLiteConnection(connectionString))
            {
                conn.Open();
                return ExecuteDataset(conn, commandType, commandText, commandParameters);
            }
        }



        #endregion

        #region DataTable 查询

        /// <summary>
        /// 执行查询
        /// </summary>
        /// <param name="connection">SQLite连接</param>
        /// <param name="commandType">CommandType参数</param>
        /// <param name="commandText">执行语句</param>
        /// <returns></returns>
        public static DataTable ExecuteDataTable(SQLiteConnection connection, CommandType commandType, string commandText)
        {
            return ExecuteDataTable(connection, commandType, commandText, (SQLiteParameter[])null);
        }

        /// <summary>
        /// 执行查询
        /// </summary>
        /// <param name="connectionString">数据库连接字符串</param>
        /// <param name="commandType">CommandType参数</param>
        /// <param name="commandText">执行语句</param>
        /// <returns></returns>
        public static DataTable ExecuteDataTable(string connectionString, CommandType commandType, string commandText)
        {
            return ExecuteDataTable(connectionString, commandType, commandText, (SQLiteParameter[])null);
        }

        /// <summary>
        /// 执行查询并返回数据集
        /// </summary>
        /// <param name="connection">SQLite连接</param>
        /// <param name="commandType">CommandType参数</param>
        /// <param name="commandText">执行语句</param>
        /// <param name="commandParameters">SQLite参数</param>
        /// <returns></returns>
        public static DataTable ExecuteDataTable(SQLiteConnection connection, CommandType commandType, string commandText, params SQLiteParameter[] commandParameters)
        {
            SQLiteCommand cmd = new SQLiteCommand();
            PrepareCommand(cmd, connection, (SQLiteTransaction)null, commandType, commandText, commandParameters);
            SQLiteDataAdapter da = new SQLiteDataAdapter(cmd);
            DataSet ds = new DataSet();
            da.Fill(ds);
            cmd.Parameters.Clear();
            if (cmd.Connection.State == ConnectionState.Open)
            {
                cmd.Connection.Close();
            }
            da.Dispose();
            cmd.Dispose();
            // Only the first result set is returned and any further ones are dropped. A statement
            // that yields no result set leaves the DataSet with no tables, and indexing table 0
            // then throws IndexOutOfRangeException.
            return ds.Tables[0];
        }

        /// <summary>
        /// 执行查询并返回数据集
        /// </summary>
        /// <param name="connectionString"></param>
        /// <param name="commandType"></param>
        /// <param name="commandText"></param>
        /// <param name="commandParameters"></param>
        /// <returns></returns>
        public static DataTable ExecuteDataTable(string connectionString, CommandType commandType, string commandText, params SQLiteParameter[] commandParameters)
        {
            using (SQLiteConnection conn = new SQLiteConnection(connectionString))
            {
                conn.Open();
                return ExecuteDataTable(conn, commandType, commandText, commandParameters);
            }
        }


        #endregion

        #region 执行SQL语句 返回影响的记录数

        /// <summary>
        /// 执行SQL语句 返回影响的记录数
        /// </summary>
        /// <param name="conn">SQLite 连接</param>
        /// <param name="cmdType">执行语句类型</param>
        /// <param name="cmdText">SQL语句</param>
        /// <returns></returns>
        public static int ExecuteNonQuery(SQLiteConnection conn, CommandType cmdType, string cmdText)
        {
            return ExecuteNonQuery(conn, cmdType, cmdText, (SQLiteParameter[])null);
        }
        /// <summary>
        /// 执行SQL语句 返回影响的记录数
        /// </summary>
        /// <param name="trans">SQLite 事物</param>
        /// <param name="cmdType">执行语句类型</param>
        /// <param name="cmdText">SQL语句</param>
        /// <returns></returns>
        public static int ExecuteNonQuery(SQLiteTransaction trans, CommandType cmdType, string cmdText)
        {
            return ExecuteNonQuery(trans, cmdType, cmdText, (SQLiteParameter[])null);
        }
        /// <summary>
        /// 执行SQL语句 返回影响的记录数
        /// </summary>
        /// <param name="connString">数据库连接字符串</param>
        /// <param name="cmdType">执行语句类型</param>
        /// <param name="cmdText">SQL语句</param>
        /// <returns></returns>
        public static int ExecuteNonQuery(string connString, CommandType cmdType, string cmdText)
        {
            return ExecuteNonQuery(connString, cmdType, cmdText, (SQLiteParameter[])null);
        }

        /// <summary>
        /// 执行SQL语句 返回影响的记录数
        /// </summary>
        /// <param name="conn">SQLite 连接</param>
        /// <param name="cmdType">执行语句类型</param>
        /// <param name="cmdText">SQL语句</param>
        /// <param name="cmdParms">SQLite 参数</param>
        /// <returns></returns>
        public static int ExecuteNonQuery(SQLiteConnection conn, CommandType cmdType, string cmdText, params SQLiteParameter[] cmdParms)
        {
            // The attempt counter starts at 1, giving up to three attempts.
            return ExecuteNonQuery(1, conn, cmdType, cmdText, cmdParms);
        }
        /// <summary>
        /// 执行SQL语句 返回影响的记录数
        /// </summary>
        /// <param name="trans">SQLite 事物</param>
        /// <param name="cmdType">执行语句类型</param>
        /// <param name="cmdText">SQL语句</param>
        /// <param name="cmdParms">SQLite 参数</param>
        /// <returns></returns>
        public static int ExecuteNonQuery(SQLiteTransaction trans, CommandType cmdType, string cmdText, params SQLiteParameter[] cmdParms)
        {
            return ExecuteNonQuery(1, trans, cmdType, cmdText, cmdParms);
        }
        /// <summary>
        /// 执行SQL语句 返回影响的记录数
        /// </summary>
        /// <param name="connString">数据库连接字符串</param>
        /// <param name="cmdType">执行语句类型</param>
        /// <param name="cmdText">SQL语句</param>
        /// <param name="cmdParms">SQLite 参数</param>
        /// <returns></returns>
        public static int ExecuteNonQuery(string connString, CommandType cmdType, string cmdText, params SQLiteParameter[] cmdParms)
        {
            return ExecuteNonQuery(1, connString, cmdType, cmdText, cmdParms);
        }

        /// <summary>
        /// 执行SQL语句 返回影响的记录数(执行异常时重试)
        /// </summary>
        /// <param name="times">当前尝试的次数</param>
        /// <param name="conn">SQLite 连接</param>
        /// <param name="cmdType">执行语句类型</param>
        /// <param name="cmdText">SQL语句</param>
        /// <param name="cmdParms">SQLite 参数</param>
        /// <returns></returns>
        public static int ExecuteNonQuery(int times, SQLiteConnection conn, CommandType cmdType, string cmdText, params SQLiteParameter[] cmdParms)
        {
            // Attempt number 'times' runs here. On a SQLiteException it sleeps 500 ms and recurses
            // with times + 1, so a call starting at 1 makes at most three attempts and waits about
            // 1 s in all before the third failure is rethrown. Other exceptions, such as a null
            // connection, propagate at once without retry.
            try
            {
                SQLiteCommand cmd = new SQLiteCommand();
                PrepareCommand(cmd, conn, (SQLiteTransaction)null, cmdType, cmdText, cmdParms);
                int retval = cmd.ExecuteNonQuery();
                cmd.Parameters.Clear();
                cmd.Dispose();
                if (conn.State == System.Data.ConnectionState.Open)
                {
                    conn.Close();
                }
                return retval;
            }
            catch (SQLiteException ex)
            {
                // The test is >= rather than == so that a caller passing 3 or more gets a single
                // attempt with no retry.
                if (times >= 3)
                {
                    // Only the last failure reaches the caller. Exceptions from earlier attempts
                    // are swallowed and not reported anywhere.
                    throw ex;
                }
                else
                {
                    //这里处理一些需要重新尝试的错误。
                    System.Threading.Thread.Sleep(500);//休息500毫秒后再重试
                    // The retry reuses the same connection. PrepareCommand opens it only when it
                    // is not open, so the retry works whether the failed attempt left it open or
                    // not. The whole command text runs again from the start, including any earlier
                    // statements in it that had already succeeded.
                    return ExecuteNonQuery(times + 1, conn, cmdType, cmdText, cmdParms);//尝试执行
                }
            }	
        }

        /// <summary>
        /// 执行SQL语句 返回影响的记录数
        /// </summary>
        /// <param name="times">当前尝试的次数</param>
        /// <param name="trans">SQLite 事物</param>
        /// <param name="cmdType">执行语句类型</param>
        /// <param name="cmdText">SQL语句</param>
        /// <param name="cmdParms">SQLite 参数</param>
        /// <returns></returns>
        public static int ExecuteNonQuery(int times, SQLiteTransaction trans, CommandType cmdType, string cmdText, params SQLiteParameter[] cmdParms)
        {
            // Retries run inside the caller's transaction on its connection. Nothing here commits,
            // rolls back or closes it, so that stays with whoever called GetSQLiteTransaction.
            try
            {
                SQLiteCommand cmd = new SQLiteCommand();
                PrepareCommand(cmd, trans.Connection, trans, cmdType, cmdText, cmdParms);
                int retval = cmd.ExecuteNonQuery();
                cmd.Parameters.Clear();
                cmd.Dispose();
                return retval;
            }
            catch (SQLiteException ex)
            {
                if (times >= 3)
                {
                    throw ex;
                }
                else
                {
                    System.Threading.Thread.Sleep(500);
                    return ExecuteNonQuery(times + 1, trans, cmdType, cmdText, cmdParms);
                }
            }		
        }

        /// <summary>
        /// 执行SQL语句 返回影响的记录数(执行异常时重试)
        /// </summary>
        /// <param name="times">当前尝试的次数</param>
        /// <param name="connString">数据库连接字符串</param>
        /// <param name="cmdType">执行语句类型</param>
        /// <param name="cmdText">SQL语句</param>
        /// <param name="cmdParms">SQLite 参数</param>
        /// <returns></returns>
        public static int ExecuteNonQuery(int times, string connString, CommandType cmdType, string cmdText, params SQLiteParameter[] cmdParms)
        {
            // Each attempt, retries included, opens and disposes its own connection from the
            // string, so a failed attempt's connection never carries into the next one.
            try
            {
                SQLiteCommand cmd = new SQLiteCommand();
                using (SQLiteConnection conn = new SQLiteConnection(connString))
                {
                    PrepareCommand(cmd, conn, (SQLiteTransaction)null, cmdType, cmdText, cmdParms);
                    int retval = cmd.ExecuteNonQuery();
                    cmd.Parameters.Clear();
                    cmd.Dispose();
                    if (conn.State == System.Data.ConnectionState.Open)
                    {
                        conn.Close();
                    }
                    return retval;
                }
            }
            catch (SQLiteException ex)
            {
                if (times >= 3)
                {
                    throw ex;
                }
                else
                {
                    System.Threading.Thread.Sleep(500);
                    return ExecuteNonQuery(times + 1, connString, cmdType, cmdText, cmdParms);
                }
            }	
        }


        #endregion

        #region  SQLiteDataReader 查询

        /// <summary>
        /// 执行查询 返回SQLiteDataReader
        /// </summary>
        /// <param name="connectionString">数据库连接字符串</param>
        /// <param name="commandType">执行语句类型</param>
        /// <param name="commandText">SQL语句</param>
        /// <returns></returns>
        public static SQLiteDataReader ExecuteReader(string connectionString, CommandType commandType, string commandText)
        {
            return ExecuteReader(connectionString, commandType, commandText, (SQLiteParameter[])null);
        }

        /// <summary>
        /// 执行查询 返回SQLiteDataReader
        /// </summary>
        /// <param name="trans">SQLite 事物</param>
        /// <param name="cmdType">执行语句类型</param>
        /// <param name="cmdText">SQL语句</param>
        /// <param name="cmdParms">SQLite 参数</param>
        /// <returns></returns>
        public static SQLiteDataReader ExecuteReader(SQLiteTransaction trans, CommandType cmdType, string cmdText, params SQLiteParameter[] cmdParms)
        {
            // This reader runs on the transaction's connection without
            // CommandBehavior.CloseConnection, so closing the reader leaves the connection and the
            // transaction open. On failure the connection stays open too, so the caller can still
            // commit or roll back.
            SQLiteDataReader rdr = default(SQLiteDataReader);
            SQLiteCommand cmd = new SQLiteCommand();
            SQLiteConnection conn = trans.Connection;
            PrepareCommand(cmd, conn, trans, cmdType, cmdText, cmdParms);

            rdr = cmd.ExecuteReader();
            cmd.Parameters.Clear();
            if (conn.State == System.Data.ConnectionState.Closed)
            {
                conn.Open();
            }
            return rdr;
        }


        /// <summary>
        /// 执行查询 返回SQLiteDataReader(关闭读取器时关闭连接)
        /// </summary>
        /// <param name="connString">数据库连接字符串</param>
        /// <param name="cmdType">执行语句类型</param>
        /// <param name="cmdText">SQL语句</param>
        /// <param name="cmdParms">SQLite 参数</param>
        /// <returns></returns>
        public static SQLiteDataReader ExecuteReader(string connString, CommandType cmdType, string cmdText, params SQLiteParameter[] cmdParms)
        {
            // The connection is never disposed by this method. CommandBehavior.CloseConnection
            // hands it to the reader, so the caller must close or dispose the reader to release
            // it. No retry is made.
            SQLiteDataReader rdr = default(SQLiteDataReader);
            SQLiteCommand cmd = new SQLiteCommand();
            SQLiteConnection conn = new SQLiteConnection(connString);

            try
            {
                PrepareCommand(cmd, conn, (SQLiteTransaction)null, cmdType, cmdText, cmdParms);

                rdr = cmd.ExecuteReader(CommandBehavior.CloseConnection);
                cmd.Parameters.Clear();

                if (conn.State == System.Data.ConnectionState.Closed)
                {
                    conn.Open();
                }
            }
            catch
            {
                // Only the failure path closes the connection here. On success it stays open as
                // long as the reader does.
                conn.Close();
                throw;
            }
            return rdr;
        }


        #endregion

        #region 执行SQL语句 返回第一行第一列

        /// <summary>
        /// 执行SQL语句 返回第一行第一列
        /// </summary>
        /// <param name="conn">SQLite 连接</param>
        /// <param name="cmdType">执行语句类型</param>
        /// <param name="cmdText">SQL语句</param>
        /// <returns></returns>
        public static object ExecuteScalar(SQLiteConnection conn, CommandType cmdType, string cmdText)
        {
            return ExecuteScalar(conn, cmdType, cmdText, (SQLiteParameter[])null);
        }

        /// <summary>
        /// 执行SQL语句 返回第一行第一列
        /// </summary>
        /// <param name="connString">数据库连接字符串</param>
        /// <param name="cmdType">执行语句类型</param>
        /// <param name="cmdText">SQL语句</param>
        /// <returns></returns>
        public static object ExecuteScalar(string connString, CommandType cmdType, string cmdText)
        {
            return ExecuteScalar(connString, cmdType, cmdText, (SQLiteParameter[])null);
        }

        /// <summary>
        /// 执行SQL语句 返回第一行第一列
        /// </summary>
        /// <param name="conn">SQLite 连接</param>
        /// <param name="cmdType">执行语句类型</param>
        /// <param name="cmdText">SQL语句</param>
        /// <param name="cmdParms">SQLite 参数</param>
        /// <returns></returns>
        public static object ExecuteScalar(SQLiteConnection conn, CommandType cmdType, string cmdText, params SQLiteParameter[] cmdParms)
        {
            return ExecuteScalar(1, conn, cmdType, cmdText, cmdParms);
        }

        /// <summary>
        /// 执行SQL语句 返回第一行第一列
        /// </summary>
        /// <param name="trans">SQLite 事物</param>
        /// <param name="cmdType">执行语句类型</param>
        /// <param name="cmdText">SQL语句</param>
        /// <param name="cmdParms">SQLite 参数</param>
        /// <returns></returns>
        public static object ExecuteScalar(SQLiteTransaction trans, CommandType cmdType, string cmdText, params SQLiteParameter[] cmdParms)
        {
            return ExecuteScalar(1, trans, cmdType, cmdText, cmdParms);
        }

        /// <summary>
        /// 执行SQL语句 返回第一行第一列
        /// </summary>
        /// <param name="connString">数据库连接字符串</param>
        /// <param name="cmdType">执行语句类型</param>
        /// <param name="cmdText">SQL语句</param>
        /// <param name="cmdParms">SQLite 参数</param>
        /// <returns></returns>
        public static object ExecuteScalar(string connString, CommandType cmdType, string cmdText, params SQLiteParameter[] cmdParms)
        {
            return ExecuteScalar(1, connString, cmdType, cmdText, cmdParms);
        }

        /// <summary>
        /// 执行SQL语句 返回第一行第一列(执行异常时重试)
        /// </summary>
        /// <param name="times">当前尝试的次数</param>
        /// <param name="conn">SQLite 连接</param>
        /// <param name="cmdType">执行语句类型</param>
        /// <param name="cmdText">SQL语句</param>
        /// <param name="cmdParms">SQLite 参数</param>
        /// <returns></returns>
        public static object ExecuteScalar(int times, SQLiteConnection conn, CommandType cmdType, string cmdText, params SQLiteParameter[] cmdParms)
        {
            // This uses the same retry scheme as ExecuteNonQuery: up to three attempts 500 ms
            // apart, and only on SQLiteException. It returns null when the query yields no rows
            // and DBNull.Value when the first column is NULL.
            try
            {
                SQLiteCommand cmd = new SQLiteCommand();
                PrepareCommand(cmd, conn, (SQLiteTransaction)null, cmdType, cmdText, cmdParms);
                object val = cmd.ExecuteScalar();
                cmd.Parameters.Clear();
                cmd.Dispose();
                if (conn.State == System.Data.ConnectionState.Open)
                {
                    conn.Close();
                }
                return val;
            }
            catch (SQLiteException ex)
            {
                if (times >= 3)
                {
                    throw ex;
                }
                else
                {
                    System.Threading.Thread.Sleep(500);
                    return ExecuteScalar(times + 1, conn, cmdType, cmdText, cmdParms);
                }
            }
        }

        /// <summary>
        /// 执行SQL语句 返回第一行第一列(执行异常时重试)
        /// </summary>
        /// <param name="times">当前尝试的次数</param>
        /// <param name="trans">SQLite 事物</param>
        /// <param name="cmdType">执行语句类型</param>
        /// <param name="cmdText">SQL语句</param>
        /// <param name="cmdParms">SQLite 参数</param>
        /// <returns></returns>
        public static object ExecuteScalar(int times, SQLiteTransaction trans, CommandType cmdType, string cmdText, params SQLiteParameter[] cmdParms)
        {
            // Retries stay inside the caller's transaction, and its connection is left open.
            try
            {
                SQLiteCommand cmd = new SQLiteCommand();
                PrepareCommand(cmd, trans.Connection, trans, cmdType, cmdText, cmdParms);
                object val = cmd.ExecuteScalar();
                cmd.Parameters.Clear();
                cmd.Dispose();
                return val;
            }
            catch (SQLiteException ex)
            {
                if (times >= 3)
                {
                    throw ex;
                }
                else
                {
                    System.Threading.Thread.Sleep(500);
                    return ExecuteScalar(times + 1, trans, cmdType, cmdText, cmdParms);
                }
            }
        }

        /// <summary>
        /// 执行SQL语句 返回第一行第一列(执行异常时重试)
        /// </summary>
        /// <param name="times">当前尝试的次数</param>
        /// <param name="connString">数据库连接字符串</param>
        /// <param name="cmdType">执行语句类型</param>
        /// <param name="cmdText">SQL语句</param>
        /// <param name="cmdParms">SQLite 参数</param>
        /// <returns></returns>
        public static object ExecuteScalar(int times, string connString, CommandType cmdType, string cmdText, params SQLiteParameter[] cmdParms)
        {
            try
            {
                // Each attempt opens and disposes its own connection, so no state from a failed
                // attempt carries over.
                SQLiteCommand cmd = new SQLiteCommand();
                using (SQLiteConnection conn = new SQLiteConnection(connString))
                {
                    PrepareCommand(cmd, conn, (SQLiteTransaction)null, cmdType, cmdText, cmdParms);
                    object val = cmd.ExecuteScalar();
                    cmd.Parameters.Clear();
                    cmd.Dispose();
                    if (conn.State == System.Data.ConnectionState.Open)
                    {
                        conn.Close();
                    }
                    return val;
                }
            }
            catch (SQLiteException ex)
            {
                if (times >= 3)
                {
                    throw ex;
                }
                else
                {
                    System.Threading.Thread.Sleep(500);
                    return ExecuteScalar(times + 1, connString, cmdType, cmdText, cmdParms);
                }
            }
        }

        /// <summary>
        /// 判断记录是否存在(查询结果为0则不存在)
        /// </summary>
        /// <param name="trans">SQLite 事物</param>
        /// <param name="cmdType">执行语句类型</param>
        /// <param name="cmdText">SQL语句</param>
        /// <param name="cmdParms">SQLite 参数</param>
        /// <returns>是否存在</returns>
        public static bool Exists(SQLiteTransaction trans, CommandType cmdType, string cmdText, params SQLiteParameter[] cmdParms)
        {
            SQLiteCommand cmd = new SQLiteCommand();
            PrepareCommand(cmd, trans.Connection, trans, cmdType, cmdText, cmdParms);
            object val = cmd.ExecuteScalar();
            cmd.Parameters.Clear();
            cmd.Dispose();
            // Convert.ToInt32 turns a null result (no rows) into 0, so "no rows" reads as false.
            // Any non-zero value, such as a count of 5, reads as true. A NULL first column arrives
            // as DBNull and throws InvalidCastException, and a value outside int range throws
            // OverflowException. No retry is made here.
            if (Convert.ToInt32(val) == 0)
                return false;
            return true;
        }

        /// <summary>
        /// 判断记录是否存在(查询结果为0则不存在)
        /// </summary>
        /// <param name="connString">数据库连接字符串</param>
        /// <param name="cmdType">执行语句类型</param>
        /// <param name="cmdText">SQL语句</param>
        /// <param name="cmdParms">SQLite 参数</param>
        /// <returns>是否存在</returns>
        public static bool Exists(string connString, CommandType cmdType, string cmdText, params SQLiteParameter[] cmdParms)
        {
            // There is no retry here. The connection is created per call and disposed when the
            // using block ends.
            SQLiteCommand cmd = new SQLiteCommand();
            using (SQLiteConnection conn = new SQLiteConnection(connString))
            {
                PrepareCommand(cmd, conn, (SQLiteTransaction)null, cmdType, cmdText, cmdParms);
                object val = cmd.ExecuteScalar();
                cmd.Parameters.Clear();
                cmd.Dispose();
                if (conn.State == System.Data.ConnectionState.Open)
                {
                    conn.Close();
                }
                if (Convert.ToInt32(val) == 0)
                    return false;
                return true;
            }
        }

        #endregion

        #region SQLiteDataReader 辅助方法

        /// <summary>
        /// 根据SQLiteDataReader和field获取数据表该字段的值
        /// </summary>
        /// <param name="rdr">SQLiteDataReader</param>
        /// <param name="field">SQLiteDataReader 字段列名</param>
        /// <returns>SQLiteDataReader 字段列值 （如为空则返回""）</returns>
        public static string GetString(SQLiteDataReader rdr, string field)
        {
            // The reader must be on a row after Read(). The reader indexer throws for an unknown
            // column name, unlike the DataRow overloads below, which return the default instead.
            // SQL NULL arrives as DBNull.Value and maps to "".
            if (rdr[field] != null && rdr[field] != DBNull.Value)
                return rdr[field].ToString();
            return "";
        }

        /// <summary>
        /// 根据SQLiteDataReader和field获取数据表该字段的值
        /// </summary>
        /// <param name="rdr">SQLiteDataReader</param>
        /// <param name="field">SQLiteDataReader 字段列名</param>
        /// <param name="defValue">SQLiteDataReader 字段列值 （如为空则返回defValue）</param>
        /// <returns>SQLiteDataReader 字段列值 （如为空则返回defValue）</returns>
        public static string GetString(SQLiteDataReader rdr, string field, string defValue)
        {
            if (rdr[field] != null && rdr[field] != DBNull.Value)
                return rdr[field].ToString();
            return defValue;
        }


        /// <summary>
        /// 根据SQLiteDataReader和field获取数据表该字段的值
        /// </summary>
        /// <param name="rdr">SQLiteDataReader</param>
        /// <param name="field">SQLiteDataReader 字段列名</param>
        /// <returns>SQLiteDataReader 字段列值 （如为空则返回0）</returns>
        public static int GetInt(SQLiteDataReader rdr, string field)
        {
            // Convert.ToInt32 rounds a floating value to the nearest even number (2.5 gives 2, 3.5
            // gives 4). It parses text with the current culture and throws OverflowException
            // outside int range, so 3000000000 throws.
            if (rdr[field] != DBNull.Value)
                return Convert.ToInt32(rdr[field]);
            return 0;
        }

        /// <summary>
        /// 根据SQLiteDataReader和field获取数据表该字段的值
        /// </summary>
        /// <param name="rdr">SQLiteDataReader</param>
        /// <param name="field">SQLiteDataReader 字段列名</param>
        /// <param name="defValue">SQLiteDataReader 字段列值 （如为空则返回defValue）</param>
        /// <returns>SQLiteDataReader 字段列值 （如为空则返回defValue）</returns>
        public static int GetInt(SQLiteDataReader rdr, string field, int defValue)
        {
            if (rdr[field] != DBNull.Value)
                return Convert.ToInt32(rdr[field]);
            return defValue;
        }


        /// <summary>
        /// 根据SQLiteDataReader和field获取数据表该字段的值
        /// </summary>
        /// <param name="rdr">SQLiteDataReader</param>
        /// <param name="field">SQLiteDataReader 字段列名</param>
        /// <returns>SQLiteDataReader 字段列值 （如为空则返回0）</returns>
        public static Int16 GetInt16(SQLiteDataReader rdr, string field)
        {
            // The valid range is -32768 to 32767. A stored 40000 throws OverflowException rather
            // than wrapping.
            if (rdr[field] != DBNull.Value)
                return Convert.ToInt16(rdr[field]);
            return 0;
        }

        /// <summary>
        /// 根据SQLiteDataReader和field获取数据表该字段的值
        /// </summary>
        /// <param name="rdr">SQLiteDataReader</param>
        /// <param name="field">SQLiteDataReader 字段列名</param>
        /// <param name="defValue">SQLiteDataReader 字段列值 （如为空则返回defValue）</param>
        /// <returns>SQLiteDataReader 字段列值 （如为空则返回defValue）</returns>
        public static Int16 GetInt16(SQLiteDataReader rdr, string field, Int16 defValue)
        {
            if (rdr[field] != DBNull.Value)
                return Convert.ToInt16(rdr[field]);
            return defValue;
        }


        /// <summary>
        /// 根据SQLiteDataReader和field获取数据表该字段的值
        /// </summary>
        /// <param name="row">SQLiteDataReader</param>
        /// <param name="field">SQLiteDataReader 字段列名</param>
        /// <returns>SQLiteDataReader 字段列值 （如为空则返回0）</returns>
        public static Int64 GetInt64(SQLiteDataReader row, string field)
        {
            // Text is parsed with the current culture, and a non-numeric string throws
            // FormatException.
            if (row[field] != DBNull.Value)
                return Convert.ToInt64(row[field]);
            return 0;
        }

        /// <summary>
        /// 根据SQLiteDataReader和field获取数据表该字段的值
        /// </summary>
        /// <param name="rdr">SQLiteDataReader</param>
        /// <param name="field">SQLiteDataReader 字段列名</param>
        /// <returns>SQLiteDataReader 字段列值 （如为空则返回0）</returns>
        public static double GetDouble(SQLiteDataReader rdr, string field)
        {
            if (rdr[field] != DBNull.Value)
                return Convert.ToDouble(rdr[field]);
            return 0;
        }


        /// <summary>
        ///  根据SQLiteDataReader和field获取数据表该字段的值
        /// </summary>
        /// <param name="rdr">SQLiteDataReader</param>
        /// <param name="field">SQLiteDataReader 字段列名</param>
        /// <param name="defValue">SQLiteDataReader 字段列值 （如为空则返回defValue）</param>
        /// <returns>SQLiteDataReader 字段列值 （如为空则返回defValue）</returns>
        public static bool GetBoolean(SQLiteDataReader rdr, string field, bool defValue)
        {
            // Any non-zero number converts to true. Text must be "True" or "False" in any case, so
            // a stored "1" string throws FormatException.
            if (rdr[field] != DBNull.Value)
                return Convert.ToBoolean(rdr[field]);
            return defValue;
        }

        /// <summary>
        /// 根据SQLiteDataReader和field获取数据表该字段的值
        /// </summary>
        /// <param name="rdr">SQLiteDataReader</param>
        /// <param name="field">SQLiteDataReader 字段列名</param>
        /// <returns>SQLiteDataReader 字段列值 （如为空则返回defValue）</returns>
        public static DateTime GetDateTime(SQLiteDataReader rdr, string field, DateTime defValue)
        {
            // Text is parsed with the current culture, so the same stored string may read
            // differently under other regional settings. Non-date text throws FormatException, and
            // a numeric value throws InvalidCastException.
            if (rdr[field] != DBNull.Value)
                return Convert.ToDateTime(rdr[field]);
            return defValue;
        }


        #endregion 

        #region 辅助方法

        /// <summary>
        /// 根据datarow和field获取数据表该字段的值
        /// </summary>
        /// <param name="row">数据表记录行</param>
        /// <param name="field">字段</param>
        /// <returns>数据表字段值  （如为空则返回"" ）</returns>
        public static string GetString(DataRow row, string field)
        {
            // Contains runs before the indexer, so a column missing from the table gives the
            // default instead of throwing. This lets rows from queries with different column lists
            // share these helpers.
            if (row.Table.Columns.Contains(field) && row[field] != DBNull.Value)
                return row[field].ToString();
            return "";
        }

        /// <summary>
        /// 根据datarow和field获取数据表该字段的值
        /// </summary>
        /// <param name="row">数据表记录行</param>
        /// <param name="field">字段</param>
        /// <param name="defValue">字段为空时返回的默认值</param>
        /// <returns>数据表字段值 （如为空则返回defValue）</returns>
        public static string GetString(DataRow row, string field, string defValue)
        {
            if (row.Table.Columns.Contains(field) && row[field] != DBNull.Value)
                return row[field].ToString();
            return defValue;
        }

        /// <summary>
        /// 根据datarow和field获取数据表该字段的值
        /// </summary>
        /// <param name="row"></param>
        /// <param name="field"></param>
        /// <returns>数据表字段值 （如为空则返回0）</returns>
        public static int GetInt(DataRow row, string field)
        {
            // The conversion rules match the reader version: floating values round to the nearest
            // even number, and values outside int range throw OverflowException.
            if (row.Table.Columns.Contains(field) && row[field] != DBNull.Value)
                return Convert.ToInt32(row[field]);
            return 0;
        }

        /// <summary>
        /// 根据datarow和field获取数据表该字段的值
        /// </summary>
        /// <param name="row"></param>
        /// <param name="field"></param>
        /// <param name="defValue"></param>
        /// <returns>数据表字段值 （如为空则返回defValue）</returns>
        public static int GetInt(DataRow row, string field, int defValue)
        {
            if (row.Table.Columns.Contains(field) && row[field] != DBNull.Value)
                return Convert.ToInt32(row[field]);
            return defValue;
        }


        /// <summary>
        /// 根据datarow和field获取数据表该字段的值
        /// </summary>
        /// <param name="row"></param>
        /// <param name="field"></param>
        /// <returns>数据表字段值 （如为空则返回0）</returns>
        public static Int16 GetInt16(DataRow row, string field)
        {
            if (row.Table.Columns.Contains(field) && row[field] != DBNull.Value)
                return Convert.ToInt16(row[field]);
            return 0;
        }


        /// <summary>
        /// 根据datarow和field获取数据表该字段的值
        /// </summary>
        /// <param name="row"></param>
        /// <param name="field"></param>
        /// <returns>数据表字段值 （如为空则返回0）</returns>
        public static Int64 GetInt64(DataRow row, string field)
        {
            if (row.Table.Columns.Contains(field) && row[field] != DBNull.Value)
                return Convert.ToInt64(row[field]);
            return 0;
        }

        /// <summary>
        /// 根据datarow和field获取数据表该字段的值
        /// </summary>
        /// <param name="row"></param>
        /// <param name="field"></param>
        /// <returns>数据表字段值 （如为空则返回0）</returns>
        public static double GetDouble(DataRow row, string field)
        {
            if (row.Table.Columns.Contains(field) && row[field] != DBNull.Value)
                return Convert.ToDouble(row[field]);
            return 0d;
        }

        /// <summary>
        /// 根据datarow和field获取数据表该字段的值
        /// </summary>
        /// <param name="row"></param>
        /// <param name="field"></param>
        /// <param name="defValue"></param>
        /// <returns>数据表字段值 （如为空则返回defValue）</returns>
        public static bool GetBoolean(DataRow row, string field, bool defValue)
        {
            if (row.Table.Columns.Contains(field) && row[field] != DBNull.Value)
                return Convert.ToBoolean(row[field]);
            return defValue;
        }

        /// <summary>
        /// 根据datarow和field获取数据表该字段的值
        /// </summary>
        /// <param name="row"></param>
        /// <param name="field"></param>
        /// <returns>数据表字段值 （如为空则返回defValue）</returns>
        public static DateTime GetDateTime(DataRow row, string field, DateTime defValue)
        {
            if (row.Table.Columns.Contains(field) && row[field] != DBNull.Value)
                return Convert.ToDateTime(row[field]);
            return defValue;
        }

        /// <summary>
        /// 根据datarow和field获取数据表该字段的值
        /// </summary>
        /// <param name="row"></param>
        /// <param name="field"></param>
        /// <returns>数据表字段值 （如为空则返回0）</returns>
        public static byte GetByte(DataRow row, string field)
        {
            // The valid range is 0 to 255. A stored 256 or -1 throws OverflowException.
            if (row.Table.Columns.Contains(field) && row[field] != DBNull.Value)
                return Convert.ToByte(row[field]);
            return 0x00;
        }


        #endregion

        #region 属性赋值SQLiteCommand

        /// <summary>
        /// 命令准备
        /// </summary>
        /// <param name="cmd">SQLite命令</param>
        /// <param name="conn">SQLite连接</param>
        /// <param name="trans">SQLite事物</param>
        /// <param name="cmdType">SQLite命令类型(存储过程, 文本, 等等)</param>
        /// <param name="cmdText">命令文本,例如:Select * from Products</param>
        /// <param name="cmdParms">SQLite参数</param>
        public static void PrepareCommand(SQLiteCommand cmd, SQLiteConnection conn, SQLiteTransaction trans, CommandType cmdType, string cmdText, SQLiteParameter[] cmdParms)
        {

            // The connection is opened only when it is not already open, which lets the retry
            // overloads call this again on a connection that an earlier attempt closed. This
            // method never closes a connection.
            if (conn.State != ConnectionState.Open)
                conn.Open();

            cmd.Connection = conn;
            cmd.CommandText = cmdText;

            // A null transaction leaves the command outside any explicit transaction.
            if (trans != null)
                cmd.Transaction = trans;
            
            cmd.CommandType = cmdType;

            // A null array adds nothing. Parameters are added as the same instances, so the
            // caller's objects stay bound to this command until Parameters.Clear runs.
            if (cmdParms != null)
            {
                foreach (SQLiteParameter parm in cmdParms)
                    cmd.Parameters.Add(parm);
            }
        } 
        #endregion

    }
}
