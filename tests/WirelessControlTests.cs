using System;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Utility;
using WirelessControl.Wireless;
using WirelessDataManager;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The scan service on loopback, as frmMain starts it. AMS_SCAN needs the user32 stand-in
    /// (stubs/user32) on LD_LIBRARY_PATH, the upload log MONO_IOMAP=all.
    /// </summary>
    public class WirelessControlTests : IDisposable
    {
        readonly Server server;
        readonly int port;
        /// <summary>
        /// Uploaded files are expected under this folder, one subfolder per user, with the upload
        /// log beside them.
        /// </summary>
        readonly string uploadDir = Path.Combine(SystemConfig.GetWorkDirectory(), "用户盘点数据");

        public WirelessControlTests()
        {
            port = Loopback.FreePort();
            server = new Server("127.0.0.1", port);
            server.start();
        }

        public void Dispose()
        {
            server.stop();
        }

        static MsgProtocol request(NetworkStream stream, string flag, string data)
        {
            byte[] message = new MsgProtocol(flag, data).GetBytes();
            stream.Write(message, 0, message.Length);
            return reply(stream);
        }

        static MsgProtocol reply(NetworkStream stream)
        {
            // Every reply is read as one fixed 512-byte frame. Short reads loop until the buffer
            // is full. A closed connection or the 10 s timeout fails the test instead of parsing a
            // partial frame.
            stream.ReadTimeout = 10000;
            byte[] buffer = new byte[512];
            for (int total = 0; total < buffer.Length; )
            {
                int n = stream.Read(buffer, total, buffer.Length - total);
                if (n == 0) throw new IOException("connection closed");
                total += n;
            }
            return new MsgProtocol(buffer);
        }

        [Fact]
        public void OnlineScanAndDataAreAnsweredOnOneConnection()
        {
            // A batch number unique to this run keeps rows from other runs out of the query.
            string batch = "W" + Guid.NewGuid().ToString("N").Substring(0, 8);
            int codes = 0;
            // MessageSend is static, so the handler is removed in the finally block; otherwise it
            // would keep counting in later tests.
            Server.MessageSendHandler count = (flag, msg) => { if (flag == "code") Interlocked.Increment(ref codes); };
            Server.MessageSend += count;
            // 停止 and 开始 again, as frmMain does.
            server.stop();
            // Gives the stopped server time to shut down before it starts again on the same port.
            Thread.Sleep(500);
            server.start();
            try
            {
                using (TcpClient client = Loopback.Connect(port))
                {
                    client.NoDelay = true;
                    NetworkStream stream = client.GetStream();

                    Assert.Equal("OL_OK", request(stream, "AMS_OL", "").msgFlag);
                    Assert.Equal("SCAN_OK", request(stream, "AMS_SCAN", "6901234567890").msgFlag);
                    // Answered only if typing the barcode through keybd_event did not break the connection;
                    // the record arrives in two segments.
                    byte[] data = new MsgProtocol("AMS_DATA", "BatchNO:" + batch + ";BARCODE:6901234567890;NUM:4").GetBytes();
                    // Splitting the frame at byte 30 with a pause makes the server get it in two
                    // reads and reassemble it.
                    stream.Write(data, 0, 30);
                    Thread.Sleep(300);
                    stream.Write(data, 30, data.Length - 30);
                    Assert.Equal("DATA_T", reply(stream).msgFlag);
                }
            }
            finally
            {
                Server.MessageSend -= count;
            }

            // The rows are deleted before the asserts run, so a failing assert still leaves the
            // database without this batch.
            var rows = DBOper.GetList("BatchNO='" + batch + "'");
            DBOper.ClearBatchNO("BatchNO='" + batch + "'");
            Assert.Equal("6901234567890", rows.Rows[0]["条码"]);
            Assert.Equal("4", rows.Rows[0]["数量"]);
            // The whole exchange must raise exactly one "code" notification.
            Assert.Equal(1, codes);
        }

        /// <summary>
        /// Polls about every 100 ms for roughly 10 s. It returns null on timeout so that
        /// Assert.NotNull fails.
        /// </summary>
        static string waitForLogLine(string log, string line)
        {
            for (int i = 0; i < 100; i++)
            {
                if (File.Exists(log) && File.ReadAllText(log).Contains(line))
                    return line;
                Thread.Sleep(100);
            }
            return null;
        }

        [Fact]
        public void UploadSavesTheFileAndLogsIt()
        {
            string user = "u" + Guid.NewGuid().ToString("N").Substring(0, 8);
            byte[] content = Encoding.UTF8.GetBytes("6901234567890,3\r\n6902000000017,1\r\n");
            using (TcpClient client = Loopback.Connect(port))
            {
                NetworkStream stream = client.GetStream();
                byte[] start = new MsgProtocol("UPLOADFILE", user).GetBytes();
                // The UPLOADFILE frame gets no reply of its own. The next frame carries the file
                // length as flag and the name as data, and is answered with UPLOAD BEGIN.
                stream.Write(start, 0, start.Length);

                MsgProtocol begin = request(stream, content.Length.ToString(), "pd.txt");
                // The content goes out only after the begin reply. The server then answers with OK
                // in msgData.
                stream.Write(content, 0, content.Length);

                Assert.Equal("UPLOAD BEGIN", begin.msgFlag + " " + begin.msgData);
                Assert.Equal("OK", reply(stream).msgData);
            }

            Assert.Equal(content, File.ReadAllBytes(Path.Combine(uploadDir, user, "pd.txt")));
            Assert.NotNull(waitForLogLine(Path.Combine(uploadDir, "上传日志.txt"), user + ",pd.txt,"));
        }

        [Fact]
        public void UploadRefusedOrCutShortIsLoggedAsError()
        {
            string log = Path.Combine(uploadDir, "上传日志.txt");
            string name = "escape" + Guid.NewGuid().ToString("N").Substring(0, 8) + ".txt";
            using (TcpClient client = Loopback.Connect(port))
            {
                NetworkStream stream = client.GetStream();
                byte[] start = new MsgProtocol("UPLOADFILE", "u1").GetBytes();
                stream.Write(start, 0, start.Length);
                // A name that climbs out with ../../ must be refused and logged as ERROR, and must
                // not be written in either folder checked at the end.
                byte[] info = new MsgProtocol("3", "../../" + name).GetBytes();
                stream.Write(info, 0, info.Length);

                Assert.NotNull(waitForLogLine(log, "u1,../../" + name + ",ERROR"));
            }
            // A handheld that hangs up before the file's header.
            string user = "c" + Guid.NewGuid().ToString("N").Substring(0, 8);
            // This client closes right after the UPLOADFILE frame, before any file header is sent.
            using (TcpClient client = Loopback.Connect(port))
            {
                byte[] start = new MsgProtocol("UPLOADFILE", user).GetBytes();
                client.GetStream().Write(start, 0, start.Length);
            }

            Assert.NotNull(waitForLogLine(log, user + ",ERROR"));
            Assert.False(File.Exists(Path.Combine(SystemConfig.GetWorkDirectory(), name)));
            Assert.False(File.Exists(Path.Combine(uploadDir, name)));
        }
    }
}
