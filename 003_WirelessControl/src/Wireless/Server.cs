using System;
using System.Net.Sockets;
using System.Net;
using System.Threading;

namespace WirelessControl.Wireless
{
    /// <summary>
    /// Accepts handheld connections and hands each to a RemoteClient. Status and error text goes
    /// out through the static MessageSend, which every Server instance shares.
    /// </summary>
    public class Server
    {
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
        #region "Fields"

        public IPAddress ipAddress;
        TcpListener listener = null;
        public bool listFlag = true;
        int port = 6004;

        Thread th = null;

        #endregion
        #region 构造区域

        public Server()
        {
            this.ipAddress = IPAddress.Any;
        }
        public Server(string ip, int p)
        {
            // An address that does not parse falls back to IPAddress.Any, which listens on all
            // interfaces.
            if (!IPAddress.TryParse(ip, out this.ipAddress))
            {
                this.ipAddress = IPAddress.Any;
            }
            this.port = p;
        }
        #endregion
        #region "Methods"
        /// <summary>
        /// 启动远程采集服务
        /// </summary>
        public void start()
        {
            //出错重启或停止后再启动时先移除, 消息只转发一次
            RemoteClient.MessageSend -= new RemoteClient.MessageSendHandler(OnMessageSend);
            RemoteClient.MessageSend += new RemoteClient.MessageSendHandler(OnMessageSend);
            // Reset so that a service stopped earlier loops again.
            this.listFlag = true;
            th = new Thread(this.startThread);
            th.IsBackground = true;
            th.Start();
        }

        /// <summary>
        /// 停止服务
        /// </summary>
        public void stop()
        {
            // th is null only before the first start, so stop does nothing then.
            if (th != null)
            {
                // This is cleared before the listener stops, so the exception that stopping raises
                // in AcceptTcpClient is taken as a stop, not as an error to restart on.
                this.listFlag = false;
                //刚启动时监听可能还未创建, 由服务线程在循环结束时停止
                if (listener != null) listener.Stop();
                RemoteClient.work = false;
                OnMessageSend("status", "服务已停止");
            }

        }
        /// <summary>
        /// 启动服务线程
        /// </summary>
        private void startThread()
        {
            try
            {
                listener = new TcpListener(ipAddress, port);//定义Listen对象，并将ip地址和端口配置进去。
                listener.Start();
                OnMessageSend("status", "无线扫描服务启动成功");

                while (listFlag)
                {
                    // This blocks until a handheld connects. listFlag is only checked between
                    // accepts, so stopping depends on stopping the listener.
                    TcpClient client = listener.AcceptTcpClient();
                    RemoteClient remoteClient = new RemoteClient(client);
                    OnMessageSend("status", client.Client.RemoteEndPoint.ToString() + " 接入");
                    remoteClient.beginRead();

                    // At most about ten connections are accepted per second; others wait in the
                    // listener's queue.
                    Thread.Sleep(100);

                }
                listener.Stop();

            }
            catch (Exception ex)
            {
                // Restarts only after an error while running, about two seconds later. start runs
                // a new thread and this one ends.
                if (listFlag)
                {
                    OnMessageSend("error", ex.ToString());
                    Thread.Sleep(1000);
                    listener.Stop();
                    Thread.Sleep(1000);
                    //等待期间可能已停止服务
                    if (listFlag) start();
                }


            }
        }
        #endregion

    }
}
