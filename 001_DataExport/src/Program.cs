/*
 * Runs the program as a maximized MDI container that holds the export view as a child window. If
 * the view's file selection fails, Main returns before any window is shown. The view asks for the
 * settings form through its message event.
 */
using System;
using System.Windows.Forms;

namespace DataExport
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            //数据下载视图和下载设置都作为子窗体, 切回视图时它按新的设置重新读取
            Form main = new Form();
            main.IsMdiContainer = true;
            main.Text = "数据下载";
            main.WindowState = FormWindowState.Maximized;
            frmExportView view = new frmExportView();
            view.ExportSeted();
            // Returning here ends the process without ever calling Application.Run.
            if (!view.SelectFile(false)) return;
            view.myMessage += delegate(string flag, string msg)
            {
                // Each open request builds a new settings window; earlier ones are not reused.
                if (flag == "open" && msg == "frmDataExportSet")
                {
                    frmDataExportSet frm = new frmDataExportSet();
                    frm.MdiParent = main;
                    frm.Show();
                }
            };
            view.MdiParent = main;
            view.WindowState = FormWindowState.Maximized;
            view.Show();
            Application.Run(main);
        }
    }
}
