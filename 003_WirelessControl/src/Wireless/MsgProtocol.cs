using System;
using System.Text;

namespace WirelessControl.Wireless
{
    public class MsgProtocol
    {
        #region 字段
        public string msgFlag = "";
        public string msgData = "";
        #endregion

        #region 构造区域
        /// <summary>
        /// 解析消息包
        /// </summary>
        /// <param name="buf"></param>
        public MsgProtocol(byte[] buf)
        {
            string str = Encoding.Default.GetString(buf, 0, 512);
            str = str.Replace('\0', ' ');
            msgFlag = str.Substring(0, 10).Trim().ToUpper();
            msgData = str.Substring(10).Trim();

        }
        public override string ToString()
        {
            string str = msgFlag.PadRight(10, ' ');
            str += msgData;
            str = str.PadRight(512, ' ');
            return str;
        }
        /// <summary>
        /// 消息包
        /// </summary>
        /// <param name="flag"></param>
        /// <param name="data"></param>
        public MsgProtocol(string flag, string data)
        {
            msgFlag = flag;
            msgData = data;
        }
        #endregion

        /// <summary>
        /// 获取包的BYTE
        /// </summary>
        /// <returns></returns>
        public byte[] GetBytes()
        {
            return Encoding.Default.GetBytes(ToString());
        }
    }
}
