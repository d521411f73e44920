using System;
using System.Net.Sockets;
using System.Net;

namespace DataExport.WirelessDownload
{
    /// <summary>
    /// Accepts scanner connections on a background thread and reports progress through the static
    /// MessageSend event.
    /// </summary>
    public class Server
    {
        TcpListener listener = null;
        public IPAddress ipAddress;
        public bool listFlag = true;
        /// <summary>
        /// Default port, used unless the two-argument constructor is called.
        /// </summary>
        int port = 6005;
        System.Threading.Thread th = null;

        public Server()
        {
            this.ipAddress = IPAddress.Any;
        }

        public Server(string ip, int p)
        {
            // An unparsable address falls back to listening on all interfaces.
            if (!IPAddress.TryParse(ip, out ipAddress))
            {
                ipAddress = IPAddress.Any;
            }
            port = p;
        }

        public void start()
        {
            // start is also called again after an error, so the handler is removed before it is added.
            RemoteClient.MessageSend -= new RemoteClient.MessageSendHandler(OnMessageSend);
            RemoteClient.MessageSend += new RemoteClient.MessageSendHandler(OnMessageSend);
            this.listFlag = true;
            th = new System.Threading.Thread(new System.Threading.ThreadStart(startThread));
            th.IsBackground = true;
            th.Start();
        }

        public void stop()
        {            
            if (th != null)
            {                
                this.listFlag = false;
                // Stopping the listener unblocks AcceptTcpClient with an exception; listFlag is
                // cleared first so that exception does not restart the server. Right after start the
                // listener may not exist yet; the thread then stops it when its loop ends.
                if (listener != null) listener.Stop();
                RemoteClient.work = false;
                OnMessageSend("status", "服务已停止");
                RemoteClient.MessageSend -= new RemoteClient.MessageSendHandler(OnMessageSend);
            }
        }

        private void startThread()
        {
            try
            {
                
                this.listener = new TcpListener(this.ipAddress, this.port);
                listener.Start();
                OnMessageSend("status", "无线下载功能开启，等待采集器下载数据");
                while (listFlag)
                {
                    TcpClient tcpClient = listener.AcceptTcpClient();
                    RemoteClient rtc = new RemoteClient(tcpClient);
                    OnMessageSend("status", tcpClient.Client.RemoteEndPoint.ToString() + " 接入");  
                    rtc.beginRead();
                    // Short pause between accepted clients.
                    System.Threading.Thread.Sleep(100);
                }
                listener.Stop();
            }
            catch (Exception e)
            {
                // An unexpected error restarts listening after about two seconds.
                if (this.listFlag)
                {
                    OnMessageSend("error", e.ToString());
                    System.Threading.Thread.Sleep(1000);
                    listener.Stop();
                    System.Threading.Thread.Sleep(1000);
                    // stop may have been called during the pause.
                    if (this.listFlag) start();
                }
             }
         }

        //=============================自定义的消息输出事件
        //声明一个委托
        public delegate void MessageSendHandler(string flag, string msg);
        //声明一个关联此委托的事件
        public static event MessageSendHandler MessageSend;
        //事件消息触发方法
        public static void OnMessageSend(string flag, string msg)
        {
            if (MessageSend != null)
                MessageSend(flag, msg);
        }
        //=============================自定义的消息输出事件
    }
}
