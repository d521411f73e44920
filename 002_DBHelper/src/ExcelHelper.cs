/*
 * Reads Excel workbooks through OLE DB with one connection, whose provider is picked from the file
 * path's extension. Open creates that connection lazily and opens it. GetSheets and GetDataTable
 * use the field directly, so Open must have succeeded before either is called. Close disposes the
 * connection and clears the field, so a later Open builds a fresh one.
 */
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.IO;

namespace DBHelper
{
    class ExcelHelper
    {
        public string filePath;
        OleDbConnection conn = null;
        public ExcelHelper()
        {
        }

        public ExcelHelper(string filename)
        {
            this.filePath = filename;
        }

        public bool Open()
        {
            // The connection is created once and reopened only while closed, so repeated Open
            // calls reuse it.
            if (conn == null)
                conn = new OleDbConnection(GetConnectionString());
            if (conn.State == ConnectionState.Closed)
                conn.Open();
            return conn.State == ConnectionState.Open;
        }

        public void Close()
        {
            // Any error during closing is swallowed, so Close never throws.
            try
            {
                if (conn != null)
                {
                    conn.Close();
                    conn.Dispose();
                    conn = null;
                }
            }
            catch { }
        }

        private string GetConnectionString()
        {
            string ext = Path.GetExtension(this.filePath);
            string ext_MSOLEDB;
            // ".xlsx" in any case selects the ACE provider, and every other extension uses
            // Jet. HDR=NO keeps the first row as data, and IMEX=1 reads mixed columns as text.
            if (ext.ToLower() == ".xlsx")
                ext_MSOLEDB = "Provider=Microsoft.ACE.OLEDB.12.0" + ";Data Source=" + this.filePath + ";;Extended Properties=\"Excel 12.0;HDR=NO;IMEX=1\"" ;
            else
                ext_MSOLEDB = "Provider=Microsoft.Jet.OLEDB.4.0" + ";Data Source=" + this.filePath + ";;Extended Properties=\"Excel 8.0;HDR=NO;IMEX=1\"";
            return ext_MSOLEDB;
        }

        public List<string> GetSheets()
        {
            List<string> sheets = new List<string>();
            // The restriction array limits the schema rows to entries of type "TABLE", and
            // TABLE_NAME holds each name as the provider reports it.
            DataTable dtSheets = conn.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new object[] { null, null, null, "TABLE" });

            for (int i = 0; i < dtSheets.Rows.Count; i++)
            {
                var name = dtSheets.Rows[i]["TABLE_NAME"].ToString();
                // A name with spaces or special characters comes back quoted, as 'My Sheet$'.
                if (name.EndsWith("$") || name.EndsWith("$'"))
                    sheets.Add(name);
            }

            return sheets;
        }

        public  DataTable GetDataTable(string sheetname )
        {
            OleDbDataAdapter oada = new OleDbDataAdapter();
            // Doubling "]" keeps the name inside the bracketed identifier, and a null name passes
            // through unchanged.
            string safeName = sheetname == null ? sheetname : sheetname.Replace("]", "]]");
            string strSql = "Select * FROM [" + safeName + "]";
            oada.SelectCommand = new OleDbCommand(strSql, conn);
            DataSet mds = new DataSet();
            oada.Fill(mds);
 
            // Fill creates a single table for the query, which is returned. Because of HDR=NO, its
            // first row holds sheet data and its column names do not come from that row.
            return mds.Tables[0];
        }
    }
}
