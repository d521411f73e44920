using System.Collections.Generic;
using System.Text;

namespace Utility
{
    public class Strings
    {
        /// <summary>
        /// 按分隔符拆分为列表; removeEmpty 为 false 时保留空项, 使每项仍对应其列号
        /// </summary>
        public static List<string> StringsToList(string str, char separator, bool removeEmpty)
        {
            List<string> list = new List<string>();
            foreach (string item in str.Split(separator))
            {
                if (!removeEmpty || item.Trim() != "")
                    list.Add(item);
            }
            return list;
        }

        /// <summary>
        /// 按 GB2312 字节截取: 从第 begin 字节起取 length 字节(汉字占两字节); 行太短时抛出异常
        /// </summary>
        public static string bSubstring(string str, int begin, int length)
        {
            Encoding gb2312 = Encoding.GetEncoding("gb2312");
            return gb2312.GetString(gb2312.GetBytes(str), begin, length);
        }
    }
}
