/*
 * Writes the rows of a DataTable into a new DBF file whose columns are described by a list of
 * dbfItem entries. tableToDbf builds the header from the items in list order. It then reuses one
 * record for every table row, copying each item's source column into the DBF column at that item's
 * position. A blank row is inserted at the top of the table first, and the result is a bool plus
 * the exception text in msg.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Data;

namespace DBHelper.DBFLib
{
    public class DbfHelper
    {
        /// <summary>
        /// rcount holds the row count taken before the blank row is added, and the passed table is
        /// disposed on return whether or not the write succeeds.
        /// </summary>
        public bool tableToDbf(DataTable dt,List<dbfItem> items, string filename,out int rcount,out string msg )
        {
            bool result = true;
            rcount = dt.Rows.Count;
            msg = "";
            // Every value of the new row is DBNull, whose ToString is empty, so the first record
            // written has blank fields.
            dt.Rows.InsertAt(dt.NewRow(),0);

            DbfFile file = new DbfFile();

            try
            {
                file.Open(filename, FileMode.Create);
                for (int i = 0; i < items.Count; i++)
                {
                    string columnname = items[i].columnName;
                    DbfColumn.DbfColumnType ctype = DbfColumn.DbfColumnType.Character;
                    int decimalCount = 0;
                    int length = items[i].columnLength;
                    // A negative index makes a placeholder column: its length is forced to 1 and no
                    // table value is ever written into it.
                    if(items[i].columnIndex<0)
                        length = 1;
                    // A type code other than "N" or "F", including "C", keeps the Character
                    // default; "F" gives a number with two decimals.
                    if (items[i].columnType == "C")
                        ctype = DbfColumn.DbfColumnType.Character;
                    else if (items[i].columnType == "N")
                        ctype = DbfColumn.DbfColumnType.Number;
                    else if (items[i].columnType == "F")
                    {
                        ctype = DbfColumn.DbfColumnType.Number;
                        decimalCount = 2;
                    }

                    file.Header.AddColumn(new DbfColumn(columnname, ctype, length, decimalCount));
                }
                DbfRecord record = new DbfRecord(file.Header);
                record.AllowDecimalTruncate = true;
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    int index = 0;
                    
                    // DBF position follows list order, not columnIndex. For example, items with
                    // indexes 3, -1 and 0 fill DBF column 0 from table column 3, leave column 1
                    // untouched and fill column 2 from table column 0.
                    foreach (dbfItem item in items)
                    {
                        if(item.columnIndex>=0)
                        record[index] = dt.Rows[i][item.columnIndex].ToString();
                        index++;
                    }
                    file.Write(record, true);
                }

                record.RecordIndex = 0;
                file.Write(record);
                file.WriteHeader();
    
            }
            
            catch (Exception ex)
            {
                result = false;
                msg = ex.ToString();
            }
            finally
            {
                file.Close();
                dt.Dispose();
            }

            return result;
          

        }
    }


    public class dbfItem : IComparable
    {
        /// <summary>
        /// Orders items by columnIndex; a null or non-dbfItem argument returns 1, so this item
        /// sorts after it.
        /// </summary>
        public int CompareTo(object obj)
        {
            int result = 1;
            if (obj!=null && obj is dbfItem)
            {
                dbfItem item = (dbfItem)obj;
                result = this.columnIndex.CompareTo(item.columnIndex);
            }
            return result;
        }
        public int columnIndex = 0;
        public string columnKey = "";
        public string columnName = "";
        public string columnType = "";
        public string columnValue = "";
        public int columnLength  = 0 ;
    }
}
