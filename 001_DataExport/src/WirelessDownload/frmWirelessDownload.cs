using System;
using System.IO;
using System.Windows.Forms;
using Utility;

namespace DataExport.WirelessDownload
{
    /// <summary>
    /// 无线下载: 把数据文件写成工作目录下的 zalravex.dbf, 开启下载服务(端口 6005)等待采集器下载, 关闭时停止服务
    /// </summary>
    public partial class frmWirelessDownload : Form
    {
        /// <summary>
        /// Path of the data file to export; set by the caller before showing.
        /// </summary>
        public string filename = "";
        /// <summary>
        /// 保存的列设置(逗号分隔的原始字符串)
        /// </summary>
        public string DbfColumnList = "";
        private Server server = null;

        public frmWirelessDownload()
        {
            InitializeComponent();
        }

        private void frmWirelessDownload_Shown(object sender, EventArgs e)
        {
            // The export always goes to the work directory under the fixed DBF name, replacing any
            // earlier export there.
            string dbfFile = Path.Combine(SystemConfig.GetWorkDirectory(), ExportData.syrorenDBFFileName);
            string msg;
            if (!new ExportData(SystemConfig.GetWorkDirectory()).ExportDBFExt(filename, dbfFile, DbfColumnList, out msg))
            {
                MessageBox.Show(msg, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // On a failed export no server is created, so server stays null and FormClosing
                // has nothing to stop.
                return;
            }
            RemoteClient.zalravexFilePath = dbfFile;
            // MessageSend is static. Subscribe before start() so the first messages are caught,
            // and unsubscribe on closing, or the event keeps calling this form after it is gone.
            Server.MessageSend += new Server.MessageSendHandler(Server_MessageSend);
            server = new Server();
            server.start();
        }

        private void Server_MessageSend(string flag, string msg)
        {
            //消息来自服务线程, 转到界面线程显示
            if (this.InvokeRequired)
            {
                // BeginInvoke does not wait, so the service thread is never blocked by the UI.
                this.BeginInvoke(new Server.MessageSendHandler(Server_MessageSend), flag, msg);
                return;
            }
            lstMessage.Items.Add(DateTime.Now.ToString("HH:mm:ss") + "  " + msg);
            lstMessage.SelectedIndex = lstMessage.Items.Count - 1;
        }

        private void frmWirelessDownload_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (server != null)
            {
                server.stop();
                Server.MessageSend -= new Server.MessageSendHandler(Server_MessageSend);
            }
        }
    }
}
