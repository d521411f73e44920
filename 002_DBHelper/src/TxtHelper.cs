/*
 * Reads a delimited text file into a DataTable whose columns are all named ColumnN.
 * GetDataTableTemp reads the file once to size the columns from at most three early lines.
 * GetDataTable then reads the file again from the start and adds one row per line. Both reads use
 * the instance's delimiter and encoding (gb2312 by default), so set these before parsing. GetLines
 * returns every line without splitting it.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Data;

namespace DBHelper
{
    public class TxtHelper
    {
        //可以用来按其它的符号分割的
        private char deliSymbol_ = ',';

        public char deliSymbol { get { return deliSymbol_; } set { deliSymbol_ = value; } }

        //文件编码
        private Encoding fileEncoding_ = Encoding.GetEncoding("gb2312");

        /// <summary>
        /// Only the first character of symbol becomes the delimiter; an empty string keeps the
        /// default comma.
        /// </summary>
        public TxtHelper(string symbol)
        {
            //分割符
            if (symbol.Length >= 1)
                deliSymbol_ = symbol[0];
        }

        public Encoding fileEncoding { get { return fileEncoding_; } }

        //设置编码
        public void SetFileEncoding(string encoding)
        {
            // An unknown encoding name makes GetEncoding throw, and the previous encoding stays in
            // effect.
            fileEncoding_ = Encoding.GetEncoding(encoding);
        }


        //根据文件前3行得到列数,生成空的datatable
        public DataTable GetDataTableTemp(string file)
        {
            //记录前3行
            string[] sLine = new string[] { "", "", "" };
            int index = 0;

            using (StreamReader sr = new StreamReader(file, fileEncoding_))
            {
                while (!sr.EndOfStream)
                {
                    string line = sr.ReadLine();
                    // Only lines longer than five characters count, and the loop stops once three
                    // have been kept, so sizing looks at no more than three lines.
                    if (line.Length > 5)//跳过开头空白行
                    {
                        if (index > 2)
                        {
                            break;
                        }
                        sLine[index] = line;
                        index++;
                    }
                }
            }

            DataTable dt = new DataTable();

            // Unfilled slots stay empty and split into one element. A file with the lines "a,b,c"
            // and "d,e" gives Column0 to Column2, and even an empty file gives one column.
            string[] row1 = sLine[0].Split(deliSymbol_);
            string[] row2 = sLine[1].Split(deliSymbol_);
            string[] row3 = sLine[2].Split(deliSymbol_);

            //保证创建足够多的列数
            int maxCount = row1.Length > row2.Length ? row1.Length : row2.Length;
            maxCount = maxCount > row3.Length ? maxCount : row3.Length;

            for (int i = 0; i < maxCount; i++)
            {
                dt.Columns.Add("Column" + i.ToString());
            }
            return dt;
        }

        //根据文件进行解析,得到datatable
        public DataTable GetDataTable(string file)
        {
            DataTable dt = GetDataTableTemp(file);

            if (dt.Columns.Count <= 0)//没有获取到列就返回
                return dt;
            else
            {
                string str = string.Empty;
                //读取所有的行
                using (StreamReader sr = new StreamReader(file, fileEncoding_))
                {
                    while (!sr.EndOfStream)
                    {
                        str = sr.ReadLine();
                        // Every line is split here, including the short lines that the sizing pass
                        // skipped. Fields past the column count are dropped, and missing ones
                        // leave the cell unset.
                        string[] strs = str.Split(deliSymbol_);
                        DataRow dr = dt.NewRow();
                        bool flag = false;

                        for (int i = 0; i < dt.Columns.Count; i++)
                        {
                            if (i < strs.Length)
                            {
                                dr[i] = strs[i];
                                if (!string.IsNullOrEmpty(strs[i]))
                                    flag = true;
                            }
                        }

                        // A row is kept only if some field is non-empty, so a line such as ",," is
                        // not added.
                        if(flag)
                            dt.Rows.Add(dr);
                    }
                }
                return dt;
            }
        }


        /// <summary>
        /// 文件的所有行
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        public List<string> GetLines(string file)
        {
            List<string> lines = new List<string>();
            using (StreamReader sr = new StreamReader(file, fileEncoding_))
            {
                while (!sr.EndOfStream)
                {
                    lines.Add(sr.ReadLine());
                }
            }
            return lines;
        }



    }
}
