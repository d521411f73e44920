using System;
using System.Windows.Forms;
using System.Threading;
using System.Runtime.InteropServices;

namespace WirelessControl
{
    static class Program
    {
        [DllImport("user32.dll", EntryPoint = "FindWindow")]
        public static extern IntPtr FindWindow(string classname, string title);

        [DllImport("User32.dll", EntryPoint = "SendMessage")]
        private static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {
            bool createdNew = false;
            Mutex mutex = new Mutex(true, "AMS_Wireless_Code", out createdNew);
            if (!createdNew)
            {
                IntPtr hWnd = FindWindow(null, "无线扫描");
                if (hWnd != IntPtr.Zero)
                {
                    SendMessage(hWnd, 6001, 0, 0);
                }
            }
            else
            {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                Application.Run(new frmMain());
            }
            if (createdNew) mutex.ReleaseMutex();
        }

        
    }
}
