/*
 * Serves one TCP peer per instance over a protocol of fixed 32-byte packets. beginRead arms an
 * asynchronous read, and each completion gathers a whole packet, handles it and only then arms the
 * next read, so packets on one connection are handled one at a time. A CONNECT packet is answered
 * with STAT_OK. A DOWNLOADFILE packet streams the file at zalravexFilePath as BEGIN, FILESIZE and
 * the raw bytes, then waits for the peer's STAT_OK. The path, the work flag, the MessageSend event
 * and the download lock are static, so every connection shares them.
 */
using System;
using System.Text;
using System.Net.Sockets;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
namespace DataExport.WirelessDownload
{
    public class RemoteClient
    {
        /// <summary>
        /// Size of every protocol packet: the read buffer, each BeginRead and each Receive use it.
        /// </summary>
        private const int bufferSize = 32;//协议长度
        public TcpClient client;//联机对象
        private NetworkStream streamToClient;//流
        private byte[] buffer;//缓冲区
        /// <summary>
        /// Shared by every connection and read when DOWNLOADFILE arrives, so it has to be set
        /// before then.
        /// </summary>
        public static string zalravexFilePath = "";//Zalravex.dbf文件路径
        /// <summary>
        /// Each constructor sets it true; once it is false, the next read completion on any
        /// connection closes that client instead of handling the packet.
        /// </summary>
        public static bool work = false;//是否开始下载
        public delegate void MessageSendHandler(string flag, string msg);
        /// <summary>
        /// Raised from socket callback threads, so handlers that update controls have to switch to
        /// the UI thread themselves.
        /// </summary>
        public static event MessageSendHandler MessageSend;
        public static void OnMessageSend(string flag, string msg)
        {
            if (MessageSend != null)
                MessageSend(flag, msg);
        }
        /// <summary>
        /// Static, so only one download runs at a time across all connections.
        /// </summary>
        private static object objLock = new object();
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="client">TcpClient连接</param>
        public RemoteClient(TcpClient client)
        {
            work = true;
            this.client = client;
            streamToClient = client.GetStream();
            buffer = new byte[bufferSize];
        }

        /// <summary>
        /// Call once after construction; later reads are armed by onReadComplete. If arming fails,
        /// the stream is closed and an error is reported.
        /// </summary>
        public void beginRead()
        {
            try
            {
                AsyncCallback cb = new AsyncCallback(onReadComplete);
                streamToClient.BeginRead(buffer, 0, bufferSize, cb, null);
            }
            catch (Exception)
            {
                try
                {
                    streamToClient.Close();
                    OnMessageSend("error", client.Client.RemoteEndPoint.ToString() + " 连接断开");
                }
                catch { }
            }

        }
        /// <summary>
        /// 读取数据回调方法
        /// </summary>
        /// <param name="ar"></param>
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
                    // A packet may arrive in several segments: the rest of it is read before it is handled.
                    for (int n = bytesRead; n > 0 && bytesRead < bufferSize; bytesRead += n)
                        n = streamToClient.Read(buffer, bytesRead, bufferSize - bytesRead);
                }
                // 0 when the peer closes, or a packet that it cuts short, is treated as a disconnect.
                if (bytesRead != bufferSize) throw new Exception("read 0 byte");
                // The packet is handled before the next BeginRead, so the blocking Receive in
                // DownloadFile has no pending asynchronous read on the same socket to compete
                // with.
                msgHandle(new MsgProtocol(buffer));
                lock (streamToClient)
                {
                    AsyncCallback cb = new AsyncCallback(onReadComplete);
                    streamToClient.BeginRead(buffer, 0, bufferSize, cb, null);
                }
            }
            catch (Exception)
            {
                // Any failure, including a short packet or an exception from msgHandle, ends this
                // connection's read chain, since no new BeginRead is armed.
                try
                {
                    OnMessageSend("error", client.Client.RemoteEndPoint.ToString() + " 连接断开");
                    streamToClient.Close();
                }
                catch { }
            }
        }
        /// <summary>
        /// 处理数据包
        /// </summary>
        /// <param name="msg"></param>
        private void msgHandle(MsgProtocol msg)
        {
            Debug.WriteLine(msg.ToString());
            if (msg.Command == CommandDef.CONNECT)
            {
                reply(new MsgProtocol(CommandDef.STAT_OK,""));
            }
            else if (msg.Command == CommandDef.DOWNLOADFILE)///开始下载数据
            {
                bool bdownload = false;
                // Taken before the download, since a failed one closes the socket.
                string remote = client.Client.RemoteEndPoint.ToString();
                OnMessageSend("status", remote + " 开始下载数据");
                try
                {
                    // DownloadFile returns false without sending anything when the file does not
                    // exist.
                    bdownload=DownloadFile(zalravexFilePath);
                }
                catch(Exception e1)
                {
                    // Exceptions reach here only from outside DownloadFile's own catch, for
                    // example when the file is open elsewhere and FileShare.None makes opening it
                    // fail.
                    Debug.WriteLine(e1.ToString());
                    bdownload = false;
                    streamToClient.Close();
                }
                OnMessageSend("status", remote + " 下载"+(bdownload?"成功":"失败！"));
            }
        }
        /// <summary>
        /// Holds the file open with FileShare.None while sending. The content goes in chunks of up
        /// to 1024 bytes, so a 2500-byte file is sent as 1024, 1024 and 452 bytes after the
        /// FILESIZE packet carrying "2500". Success then needs the peer's single 32-byte answer to
        /// carry STAT_OK.
        /// </summary>
        private bool DownloadFile(string fileName)
        {
            lock (objLock)
            {
                bool success = false;
                long len = 0;
                if (File.Exists(fileName))
                {
                    using (FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.None))
                    {
                        len = fs.Length;
                        int size = 1024;
                        byte[] bytes = new byte[size];
                        int n = -1;
                        try
                        {
                            Send(new MsgProtocol(CommandDef.BEGIN, "").GetBytes());
                            Send(new MsgProtocol(CommandDef.FILESIZE, len.ToString()).GetBytes());
                            while ((n = fs.Read(bytes, 0, size)) != 0)
                            {
                                int sent = 0;
                                // Repeats until the whole chunk is out, each call starting where
                                // the previous one stopped.
                                while ((sent += client.Client.Send(bytes, sent, n - sent, SocketFlags.None)) < n)
                                {
                                }
                            }
                            MsgProtocol msgend = new MsgProtocol(Receive(bufferSize));
                            if (msgend.Command == CommandDef.STAT_OK) success = true;
                        }
                        catch (Exception ex)
                        {
                            Debug.WriteLine(ex.ToString());
                            success = false;
                        }
                    }
                }
                return success;
            }
        }
        /// <summary>
        /// 接收数据
        /// </summary>
        /// <param name="receLength"></param>
        /// <returns></returns>
        private byte[] Receive(int receLength)
        {
            int receIndex = 0;
            int n;
            byte[] receData = new byte[receLength];
            // Reads until exactly bufferSize bytes arrive, whatever receLength is; a peer that
            // closes early makes Receive return 0, which ends it with an exception.
            while ((receIndex += (n = client.Client.Receive(receData, receIndex, bufferSize - receIndex, SocketFlags.None))) < bufferSize)
            {
                if (n == 0) throw new IOException("read 0 byte");
            }
            return receData;
        }

        /// <summary>
        /// 发送数据
        /// </summary>
        /// <param name="buffer"></param>
        private void Send(byte[] buffer)
        {
            int sendIndex = 0;
            int size = buffer.Length;
            //socket 是 net 是非阻塞的，send后返回的已发送大小可能小于数据包大小，需要重发
            while ((sendIndex += client.Client.Send(buffer, sendIndex, size - sendIndex, SocketFlags.None)) < size)
            {
            }
        }
        private void reply(MsgProtocol msg)
        {
            // Unlike DownloadFile, which sends GetBytes(), this sends the message's text encoded
            // with Encoding.Default, so its length is whatever that text encodes to.
            byte[] data = Encoding.Default.GetBytes(msg.ToString());
            Send(data);
        }

    }
}
