/*
 * Builds and parses fixed-size text messages of the form "command;data", padded with spaces to
 * msgSize characters. Text is converted with the system default code page in both directions.
 */
using System.Text;
using System;


namespace DataExport.WirelessDownload
{
    public class MsgProtocol
    {
        public string Command = "";
        public string Data="";

        private char symbol = ';';
        private int msgSize = 32;
                
        public MsgProtocol(byte[] buf)
        {
            // Only the first msgSize bytes are read, so buf must hold at least that many or
            // GetString throws.
            string socketRecvStr = Encoding.Default.GetString(buf, 0, msgSize);
            socketRecvStr=socketRecvStr.Replace('\0',' ');
            string[] newStr = socketRecvStr.Split(symbol);
            // Any other part count leaves both fields as "", for example data that itself contains
            // ';'.
            if (newStr.Length == 2)
            {
                this.Command = newStr[0].Trim();
                this.Data = newStr[1].Trim();
            }
        }

        public MsgProtocol(string command, string data)
        {            
            this.Command = command;
            this.Data = data;
        }  
        
        public override string ToString()
        {
            string str =this.Command + symbol + this.Data;
            // PadRight only lengthens: "CONNECT;OK" becomes 32 characters, while text already
            // longer than msgSize is kept whole.
            str = str.PadRight(msgSize,' ');
            return str;
        }


        public byte[] GetBytes()
        {
     
            return Encoding.Default.GetBytes(this.ToString());
        }
    }


    public class CommandDef
    {
        public static string CONNECT = "CONNECT";
        public static string DOWNLOADFILE = "DOWNLOADFILE";
        public static string BEGIN = "BEGIN";
        public static string END = "END";
        public static string FILESIZE = "FILESIZE";
        public static string STAT_OK = "STAT_OK";
        public static string STAT_ERROR = "STAT_ERROR";

        public CommandDef()
        {
        }
    }
}
