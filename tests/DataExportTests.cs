using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using DataExport;
using DataExport.WirelessDownload;
using Utility;
using Xunit;

namespace Tests
{
    public class DataExportTests : IClassFixture<TestFiles>
    {
        static readonly Encoding gb2312 = Encoding.GetEncoding("gb2312");
        readonly TestFiles files;

        public DataExportTests(TestFiles files)
        {
            this.files = files;
        }

        /// <summary>
        /// Field names and the trimmed text of every record of a dBASE III file.
        /// </summary>
        static List<string[]> readDbf(string file, out List<string> names, out List<int> lengths)
        {
            byte[] b = File.ReadAllBytes(file);
            int count = BitConverter.ToInt32(b, 4), headerLength = BitConverter.ToInt16(b, 8), recordLength = BitConverter.ToInt16(b, 10);
            names = new List<string>();
            lengths = new List<int>();
            // Field descriptors are 32 bytes each, from offset 32 up to the 0x0D end mark. The
            // name is in bytes 0 to 10 and the width at byte 16.
            for (int pos = 32; b[pos] != 0x0D; pos += 32)
            {
                names.Add(gb2312.GetString(b, pos, 11).TrimEnd('\0'));
                lengths.Add(b[pos + 16]);
            }
            List<string[]> records = new List<string[]>();
            for (int r = 0; r < count; r++)
            {
                string[] values = new string[names.Count];
                // Each record starts with a one-byte deletion flag.
                for (int f = 0, pos = headerLength + r * recordLength + 1; f < names.Count; pos += lengths[f], f++)
                    values[f] = gb2312.GetString(b, pos, lengths[f]).Trim();
                records.Add(values);
            }
            return records;
        }

        string goodsCsv()
        {
            string csv = files.PathOf("goods.csv");
            // Rows are out of barcode order, so the export's sort shows in the result.
            File.WriteAllText(csv, "S2;雪碧;6902000000017;2.50\r\nS1;可口可乐;6901234567890;3.00\r\nS3;矿泉水;6903000000016;1.50\r\n", gb2312);
            SystemConfig.WriteConfigData("DataExport_TxtSymbol", ";");
            return csv;
        }

        [Fact]
        public void ExportDBF_WritesTheTenFieldsSortedByBarcode()
        {
            string msg;

            // The mapping splits into "", 名称, 条码, 零售价, "": CSV column 0 maps to nothing, and
            // columns 1 to 3 map to the named fields.
            bool ok = new ExportData(files.Dir).ExportDBF(goodsCsv(), ",名称,条码,零售价,", out msg);

            Assert.True(ok, msg);
            List<string> names;
            List<int> lengths;
            List<string[]> records = readDbf(Path.Combine(files.Dir, "zalravex.dbf"), out names, out lengths);
            Assert.Equal("条码,编码,名称,规格/颜色,单位/尺码,进价,发价,零售价,库存,供应商".Split(','), names);
            // Unmapped fields are one byte wide; mapped ones take 40 or 35.
            Assert.Equal(new[] { 40, 1, 35, 1, 1, 1, 1, 35, 1, 1 }, lengths);
            // Three CSV rows plus the blank first record.
            Assert.Equal(4, records.Count);
            Assert.All(records[0], value => Assert.Equal("", value));
            Assert.Equal(new[] { "6901234567890", "", "可口可乐", "", "", "", "", "3.00", "", "" }, records[1]);
            Assert.Equal("6902000000017", records[2][0]);
            Assert.Equal("6903000000016", records[3][0]);
        }

        [Fact]
        public void TxtColumnsConfig_CutsFixedWidthLinesAndDropsShortOnes()
        {
            string config = Path.Combine(SystemConfig.GetWorkDirectory(), "txtColumnsConfig.txt");
            string txt = files.PathOf("fixed.txt");
            // The second line is 17 bytes, too short for the last column (bytes 23 to 26), so it
            // is dropped.
            File.WriteAllText(txt, "6901234567890可口可乐  3.00\r\n6902000000017雪碧\r\n6903000000016矿泉水    1.50\r\n", gb2312);
            // Each config line is "start,length" in bytes. A line that does not parse gives no
            // column.
            File.WriteAllText(config, "0,13\r\nnot a column\r\n13,10\r\n23,4\r\n");
            try
            {
                DataTable dt = new txtColumnsConfig().GetDataTable(txt);

                Assert.Equal(3, dt.Columns.Count);
                Assert.Equal(2, dt.Rows.Count);
                // "可口可乐" is 8 bytes, so the 10-byte column keeps two trailing spaces.
                Assert.Equal(new object[] { "6901234567890", "可口可乐  ", "3.00" }, dt.Rows[0].ItemArray);
                Assert.Equal("6903000000016", dt.Rows[1][0]);
            }
            finally
            {
                // The config file sits in the shared work directory and is removed even when an
                // assertion fails.
                File.Delete(config);
            }
        }

        [Fact]
        public void SetValid_OnlyAfterFileAndMappingAreSaved()
        {
            SystemConfig.WriteConfigData("DataExport_DataFile", "");
            SystemConfig.WriteConfigData("DataExport_DbfColumnListStr", ",,,");
            // Invalid with no data file.
            Assert.False(new DataExport.frmExport().SetValid());

            SystemConfig.WriteConfigData("DataExport_DataFile", goodsCsv());
            // Still invalid while the mapping names no field.
            Assert.False(new DataExport.frmExport().SetValid());
            SystemConfig.WriteConfigData("DataExport_DbfColumnListStr", ",,条码,");
            Assert.True(new DataExport.frmExport().SetValid());
        }

        static void send(NetworkStream stream, string command)
        {
            byte[] message = new MsgProtocol(command, "").GetBytes();
            stream.Write(message, 0, message.Length);
        }

        static byte[] read(NetworkStream stream, int length)
        {
            byte[] data = new byte[length];
            // Loops because a read may return fewer bytes than asked. A closed connection throws
            // instead of hanging.
            for (int total = 0; total < length; )
            {
                int n = stream.Read(data, total, length - total);
                if (n == 0) throw new IOException("connection closed");
                total += n;
            }
            return data;
        }

        /// <summary>
        /// CONNECT and DOWNLOADFILE, as a handheld asks for the file.
        /// </summary>
        static void askForFile(NetworkStream stream)
        {
            // Ten seconds, so a silent server fails the test instead of blocking it.
            stream.ReadTimeout = 10000;
            send(stream, "CONNECT");
            Assert.Equal("STAT_OK", new MsgProtocol(read(stream, 32)).Command);
            send(stream, "DOWNLOADFILE");
        }

        static byte[] receiveFile(NetworkStream stream)
        {
            Assert.Equal("BEGIN", new MsgProtocol(read(stream, 32)).Command);
            MsgProtocol size = new MsgProtocol(read(stream, 32));
            Assert.Equal("FILESIZE", size.Command);
            // FILESIZE carries the byte count as its data, and exactly that many bytes follow.
            return read(stream, int.Parse(size.Data));
        }

        [Fact]
        public void WirelessDownload_SendsTheDbfToTheHandheld()
        {
            string msg;
            string dbf = files.PathOf("wireless.dbf");
            Assert.True(new ExportData(files.Dir).ExportDBFExt(goodsCsv(), dbf, ",名称,条码,零售价,", out msg), msg);
            int port = Loopback.FreePort();
            List<string> results = new List<string>();
            // Keeps only the result after the first space of download messages. The lock is needed
            // because messages come from the service's threads.
            Server.MessageSendHandler log = (flag, text) => { lock (results) if (text.Contains(" 下载")) results.Add(text.Substring(text.IndexOf(' ') + 1)); };
            Server.MessageSend += log;
            byte[] expected = File.ReadAllBytes(dbf);
            // This field is static, so it applies to every client this server serves.
            RemoteClient.zalravexFilePath = dbf;
            Server server = new Server("127.0.0.1", port);
            server.start();
            try
            {
                using (TcpClient first = Loopback.Connect(port), second = Loopback.Connect(port), third = Loopback.Connect(port))
                {
                    NetworkStream a = first.GetStream(), b = second.GetStream(), c = third.GetStream();
                    askForFile(a);
                    Assert.Equal(expected, receiveFile(a));
                    // A second handheld asks while the first has not answered yet: it waits its turn.
                    askForFile(b);
                    // Gives the server time to take b's request before a answers.
                    Thread.Sleep(500);
                    send(a, "STAT_OK");
                    Assert.Equal(expected, receiveFile(b));
                    send(b, "STAT_OK");
                    // One that hangs up before its answer fails alone.
                    askForFile(c);
                    receiveFile(c);
                    third.Close();

                    // Waits up to five seconds for all three results.
                    for (int i = 0; i < 50 && results.Count < 3; i++) Thread.Sleep(100);
                    lock (results)
                    {
                        // Completion order is not fixed, so the results are compared sorted.
                        results.Sort(StringComparer.Ordinal);
                        Assert.Equal(new[] { "下载失败！", "下载成功", "下载成功" }, results);
                    }
                }
            }
            finally
            {
                // Stopped and unsubscribed even on failure, so later tests get no messages from
                // this server.
                server.stop();
                Server.MessageSend -= log;
            }
        }

        /// <summary>
        /// Runs action while a timer answers each modal window that it opens, in order; windows
        /// beyond the answers are closed. Returns how many were opened.
        /// </summary>
        static int answering(Action action, params Action<Form>[] answers)
        {
            int opened = 0;
            Form last = null;
            // A Windows Forms timer ticks through the message loop that a modal dialog runs, so it
            // fires while action is blocked in ShowDialog.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 200;
            timer.Tick += delegate
            {
                Form top = null;
                foreach (Form form in Application.OpenForms)
                    if (form.Modal) top = form;
                // Ticks come every 200 ms, and last keeps one window from being answered twice.
                if (top == null || top == last) return;
                last = top;
                if (opened < answers.Length) answers[opened](top);
                else top.Close();
                opened++;
            };
            timer.Start();
            try { action(); }
            finally { timer.Dispose(); }
            return opened;
        }

        static Action<Form> openFile(string file)
        {
            return dialog =>
            {
                // Puts the path into the editable combo box and presses the dialog's accept
                // button.
                foreach (Control control in dialog.Controls)
                    if (control is ComboBox && ((ComboBox)control).DropDownStyle == ComboBoxStyle.DropDown)
                        control.Text = file;
                ((Button)dialog.AcceptButton).PerformClick();
            };
        }

        static Button button(Form form, string name)
        {
            // Searches nested controls too; a name that is not found throws.
            return (Button)form.Controls.Find(name, true)[0];
        }

        [Fact]
        public void DataExportSet_SavesOnlyTheFileItHasLoaded()
        {
            string loaded = goodsCsv();
            string other = files.PathOf("other.csv");
            File.WriteAllText(other, "6909000000011;橙汁\r\n", gb2312);
            SystemConfig.WriteConfigData("DataExport_DataFile", loaded);
            SystemConfig.WriteConfigData("DataExport_DbfColumnListStr", ",名称,条码,零售价,");
            frmDataExportSet frm = new frmDataExportSet();
            frm.Show();

            // Another file is picked, but its delimiter dialog is cancelled.
            Assert.Equal(2, answering(() => button(frm, "butSeleFile").PerformClick(), openFile(other), dialog => button(dialog, "butCancel").PerformClick()));
            // Saving opens one window, which is answered by closing it.
            Assert.Equal(1, answering(() => button(frm, "butSave").PerformClick()));
            frm.Close();

            // The setting still names the file loaded before, not the one picked.
            Assert.Equal(loaded, SystemConfig.GetConfigData("DataExport_DataFile", ""));
            Assert.Equal(",名称,条码,零售价,", SystemConfig.GetConfigData("DataExport_DbfColumnListStr", ""));
        }

        [Fact]
        public void ExportView_OpenedBeforeAFileIsChosenShowsNoMessage()
        {
            frmExportView view = new frmExportView();

            Assert.Equal(0, answering(() => view.Show()));
            view.Close();
        }
    }
}
