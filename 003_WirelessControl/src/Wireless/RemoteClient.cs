using System;
using System.Net.Sockets;
using System.Text;
using System.Diagnostics;
using System.IO;
namespace WirelessControl.Wireless
{
    /// <summary>
    /// 无线扫描客户端状态
    /// </summary>
    public class RemoteClient
    {
        /// <summary>
        /// 无线扫描服务状态
        /// </summary>
        public static bool work = false;
        private const int bufferSize = 512; // 缓存大小
        public TcpClient client; // connection to remote client

        private NetworkStream streamToClient;
        private byte[] buffer;

        #region 定义委托
        //定义一个代理,用于调用回调函数
        public delegate void MessageSendHandler(string flag, string msg);
        //定义一个事件
        public static event MessageSendHandler MessageSend;
        //将处理代理赋给相应方法
        public static void OnMessageSend(string flag, string msg)
        {
            if (MessageSend != null)
                MessageSend(flag, msg);
        }
        #endregion

        public RemoteClient(TcpClient client)
        {
            work = true;
            this.client = client;
            this.streamToClient = client.GetStream();
            this.buffer = new byte[bufferSize];
        }

        public void beginRead()
        {
            try
            {
                AsyncCallback callback = new AsyncCallback(this.onReadComplete);
                streamToClient.BeginRead(buffer, 0, bufferSize, callback, null);
            }
            catch (Exception)
            {
                try
                {
                    this.streamToClient.Close();
                    OnMessageSend("error", client.Client.RemoteEndPoint.ToString() + " 连接断开");
                }
                catch
                {
                }
                return;
            }
        }

        public void onReadComplete(IAsyncResult ar)
        {
            if (!work)
            {
                client.Close();
                return;
            }
            int bytesRead = 0;
            try
            {
                lock (streamToClient)
                {
                    bytesRead = streamToClient.EndRead(ar);
                    // 一条消息可能分几段到达, 读满512字节再处理
                    for (int n = bytesRead; n > 0 && bytesRead < bufferSize; bytesRead += n)
                        n = streamToClient.Read(buffer, bytesRead, bufferSize - bytesRead);
                }
                if (bytesRead < bufferSize) throw new Exception("read 0 byte");
                msgHandle(new MsgProtocol(buffer));
                lock (streamToClient)
                {
                    AsyncCallback callback = new AsyncCallback(this.onReadComplete);
                    streamToClient.BeginRead(buffer, 0, bufferSize, callback, null);
                }
            }
            catch (Exception)
            {
                try
                {
                    OnMessageSend("error", client.Client.RemoteEndPoint.ToString() + " 连接断开");
                    this.streamToClient.Close();
                }
                catch
                {
                }
                return;
            }
        }

        private void msgHandle(MsgProtocol msg)
        {
            Debug.WriteLine(msg.ToString());
            if (msg.msgFlag == "AMS_SCAN")
            {
                OnMessageSend("code", msg.msgData);
                reply("SCAN_OK");
                SendKey.outCode(msg.msgData.TrimEnd() + "\r\n");
            }
            if (msg.msgFlag == "AMS_OL")
            {
                reply("OL_OK");
            }
            if (msg.msgFlag == "AMS_DATA")
            {
                bool flag = false;
                try
                {
                    flag = WirelessDataManager.DBOper.writeDB(msg.msgData);
                }
                catch (Exception ex)
                {
                    OnMessageSend("error", ex.ToString());
                }
                reply("DATA_" + (flag ? "T" : "F"));
            }
            if (msg.msgFlag == "UPLOADFILE")
            {
                if (UploadFile(msg.msgData))
                {
                    OnMessageSend("uploadfile", "上传文件成功。");
                }
                else
                {
                    OnMessageSend("error", "上传文件失败！");
                }
            }

        }

        private void reply(string str, int length)
        {
            if (length <= 0)
                length = str.Length;
            str = str.Trim();
            str += " ".PadRight(length - str.Length);
            byte[] buf1 = Encoding.Default.GetBytes(str);
            client.Client.Send(buf1);
        }

        private void reply(string str)
        {
            str = str.TrimEnd();
            str += " ".PadRight(bufferSize - str.Length);
            Array.Clear(buffer, 0, bufferSize);
            buffer = Encoding.Default.GetBytes(str);
            client.Client.Send(buffer);
            Array.Clear(buffer, 0, bufferSize);
        }


        /// <summary>
        /// 接受指定长的byte
        /// </summary>
        /// <param name="receLength"></param>
        /// <returns></returns>
        private byte[] Receive(int receLength)
        {
            int total = 0;
            int n;
            byte[] recbuffer = new byte[receLength];
            while ((total += (n = client.Client.Receive(recbuffer, total, bufferSize - total, SocketFlags.None))) < bufferSize)
            {
                //对方断开连接
                if (n == 0) throw new IOException("read 0 byte");
            }
            return recbuffer;
        }

        /// <summary>
        /// 发送byte
        /// </summary>
        /// <param name="buffer"></param>
        private void Send(byte[] buffer)
        {
            int dataLen = 0;
            int total = buffer.Length;
            while ((dataLen += client.Client.Send(buffer, dataLen, total - dataLen, SocketFlags.None)) < total)
            {
            }
        }

        /// <summary>
        /// 上传文件
        /// </summary>
        /// <param name="userid">用户名</param>
        private bool UploadFile(string userid)
        {
            bool success = false;
            string filename = "";
            StringBuilder log = new StringBuilder();
            log.Append(userid + ",");
            try
            {
                MsgProtocol msg = new MsgProtocol(Receive(bufferSize)); //接受上传文件信息
                string filenamestr = msg.msgData;
                log.Append(filenamestr + ",");

                long length = long.Parse(msg.msgFlag);
                long partlength = 0;

                filename = getUploadFilePath(userid, filenamestr);
                OnMessageSend("uploadfile", "开始上传文件:" + filenamestr);
                log.Append(DateTime.Now.ToString() + ",");

                Send(new MsgProtocol("UPLOAD", "BEGIN").GetBytes());
                using (FileStream fs = new FileStream(filename, FileMode.Create, FileAccess.Write, FileShare.None))
                {
                    int buffer_size = 1024;
                    byte[] buffer = new byte[buffer_size];
                    int received = 0;
                    while (length > partlength && (received += client.Client.Receive(buffer, SocketFlags.None)) > 0)
                    {
                        fs.Write(buffer, 0, received);
                        partlength += received;
                        received = 0;
                    }
                }
                if (length == partlength)
                {
                    success = true;
                    Send(new MsgProtocol("UPLOAD", "OK").GetBytes());
                }
                else
                {
                    success = false;
                    Send(new MsgProtocol("UPLOAD", "ERROR").GetBytes());
                }
            }
            catch (Exception)
            {
                //更改上传失败后不出错，所以不记录
                success = false;
            }
            if (success)
            {
                OnMessageSend("uploadfile", "上传文件成功,已另存至:\r\n" + filename);
                System.Threading.Thread.Sleep(5000);
            }
            else
                OnMessageSend("uploadfile", "上传文件失败！");

            log.AppendLine(success ? "OK" : "ERROR");
            appendUploadLog(log.ToString());
            return success;
        }


        /// <summary>
        /// 获取上传文件保存路径
        /// </summary>
        /// <param name="userid">用户名</param>
        /// <param name="filename">文件名</param>
        private string getUploadFilePath(string userid, string filename)
        {
            //创建目录
            string dir = Path.Combine(Utility.SystemConfig.GetWorkDirectory(), "用户盘点数据");
            if (!Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }
            string root = Path.GetFullPath(dir);
            dir = Path.GetFullPath(Path.Combine(root, userid));
            if (!isWithin(root, dir + Path.DirectorySeparatorChar))
            {
                throw new IOException("用户目录无效: " + userid);
            }
            if (!Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }
            string userDir = dir;
            dir = Path.GetFullPath(Path.Combine(userDir, filename));
            if (!isWithin(userDir, dir))
            {
                throw new IOException("文件名无效: " + filename);
            }
            if (File.Exists(dir)) File.Delete(dir);
            return dir;
        }

        /// <summary>
        /// 判断路径是否位于指定目录之下
        /// </summary>
        private static bool isWithin(string baseDir, string path)
        {
            string prefix = baseDir.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return path.Length > prefix.Length - 1
                && path.StartsWith(prefix, StringComparison.OrdinalIgnoreCase)
                && (path.Length > prefix.Length || path.EndsWith(Path.DirectorySeparatorChar.ToString(), StringComparison.Ordinal));
        }
        /// <summary>
        /// 记录上传日志
        /// </summary>
        /// <param name="log"></param>
        private void appendUploadLog(string log)
        {
            //创建目录
            string dir = Path.Combine(Utility.SystemConfig.GetWorkDirectory(), "用户盘点数据");
            if (!Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }
            using (FileStream fs = File.Open(dir + @"\上传日志.txt", FileMode.Append, FileAccess.Write))
            {
                byte[] buff = Encoding.Default.GetBytes(log);
                fs.Write(buff, 0, buff.Length);
            }
        }

    }
}
