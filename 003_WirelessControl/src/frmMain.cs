using System;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using WirelessControl.Wireless;

namespace WirelessControl
{
    public partial class frmMain : Form
    {
        Server server = new Server();
        private bool exit = false;
        public frmMain()
        {
            InitializeComponent();
            this.notifyIcon1.Visible = true;
            Server.MessageSend += new Server.MessageSendHandler(Server_MessageSend);
            IPHostEntry ipHost = Dns.GetHostEntry(Dns.GetHostName());
            foreach (IPAddress ip in ipHost.AddressList)
            {
                if (ip.AddressFamily == AddressFamily.InterNetwork)
                    this.labIP.Text += ip.ToString() + ";";
            }
        }

        private void Server_MessageSend(string flag, string msg)
        {
            //消息来自服务线程, 转到界面线程显示
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new Server.MessageSendHandler(Server_MessageSend), flag, msg);
                return;
            }
            if (flag.ToUpper() == "ERROR")
            {
                notifyIcon1.ShowBalloonTip(3000, this.Text, msg, ToolTipIcon.Warning);
            }
            else if (flag.ToUpper() == "STATUS")
            {
                notifyIcon1.ShowBalloonTip(3000, this.Text, msg, ToolTipIcon.None);
            }
            else if (flag.ToUpper() == "CODE")
            {
            }
            else if (flag.ToUpper() == "UPLOADFILE")
            {
                notifyIcon1.ShowBalloonTip(3000, this.Text, msg, ToolTipIcon.Info);
            }
        }

        private void butStart_Click(object sender, EventArgs e)
        {
            but_Start();
        }

        private void butStop_Click(object sender, EventArgs e)
        {
            but_Stop();
        }

        private void but_Start()
        {
            server.start();
            this.butStart.Enabled = this.mbutStart.Enabled = false;
            this.butStop.Enabled = this.mbutStop.Enabled = true;
        }

        private void but_Stop()
        {
            server.stop();
            this.butStart.Enabled = this.mbutStart.Enabled = true;
            this.butStop.Enabled = this.mbutStop.Enabled = false;
        }

        private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!exit)
            {
                this.Hide();
                e.Cancel = true;
                notifyIcon1.ShowBalloonTip(3000, this.Text, "程序已最小化，双击图标显示!", ToolTipIcon.Info);
            }
        }

        private void notifyIcon1_DoubleClick(object sender, EventArgs e)
        {
            this.Show();
            WindowState = FormWindowState.Normal;
            this.Activate();
        }

        private void notifyIcon1_MouseClick(object sender, MouseEventArgs e)
        {
           
        }

        private void frmMain_SizeChanged(object sender, EventArgs e)
        {
            if (WindowState == FormWindowState.Minimized)
            {
                notifyIcon1.ShowBalloonTip(3000, this.Text, "程序已最小化，双击图标显示!", ToolTipIcon.Info);
                this.Hide();

            }
        }
        /// <summary>
        /// 退出
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mbutExit_Click(object sender, EventArgs e)
        {
            server.stop();
            exit = true;
            notifyIcon1.Visible = false;
            this.Close();
        }

        /// <summary>
        /// 接收显示窗口消息
        /// </summary>
        /// <param name="m"></param>
        protected override void WndProc(ref Message m)
        {
            if (m.Msg == 6001)
            {
                this.Show();
                WindowState = FormWindowState.Normal;
                this.Activate();
            }
            base.WndProc(ref m);
        }
    }
}
