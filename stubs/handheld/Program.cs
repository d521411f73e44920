// Stand-in for a handheld barcode collector, which is a device and not available here.
// It connects to WirelessControl's scan service and speaks its protocol as
// 003_WirelessControl/src/Wireless (RemoteClient, MsgProtocol) defines it:
// 512-byte messages, a 10-character flag then the data, text in Encoding.Default.
//
//   Handheld.exe [--host H] [--port P] scan <barcode>         AMS_SCAN   -> SCAN_OK
//   Handheld.exe [--host H] [--port P] online                 AMS_OL     -> OL_OK
//   Handheld.exe [--host H] [--port P] data "<key:value;...>"  AMS_DATA   -> DATA_T / DATA_F
//   Handheld.exe [--host H] [--port P] upload <userid> <file> UPLOADFILE -> UPLOAD BEGIN, UPLOAD OK / ERROR
//
// It also fetches the goods file that DataExport's wireless download serves
// (001_DataExport/src/WirelessDownload: 32-byte "command;data" messages):
//
//   Handheld.exe [--host H] [--port P] download <outfile>    CONNECT -> STAT_OK, DOWNLOADFILE -> BEGIN,
//                                                             FILESIZE n, n bytes; answers STAT_OK
//
// Host defaults to 127.0.0.1, port to 6004 (6005 for download). Every reply is printed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;

namespace Handheld
{
    class Program
    {
        static NetworkStream stream;

        static int Main(string[] args)
        {
            string host = "127.0.0.1";
            int port = 0;
            List<string> rest = new List<string>();
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--host" && i + 1 < args.Length) host = args[++i];
                else if (args[i] == "--port" && i + 1 < args.Length) port = int.Parse(args[++i]);
                else rest.Add(args[i]);
            }
            string command = rest.Count > 0 ? rest[0] : "";
            if (!(command == "scan" && rest.Count == 2 || command == "online" && rest.Count == 1
                || command == "data" && rest.Count == 2 || command == "upload" && rest.Count == 3
                || command == "download" && rest.Count == 2))
            {
                Console.Error.WriteLine("usage: Handheld.exe [--host H] [--port P] scan <barcode> | online | data \"<key:value;...>\" | upload <userid> <file> | download <outfile>");
                return 2;
            }
            if (port == 0)
                port = command == "download" ? 6005 : 6004;

            TcpClient client;
            try
            {
                client = new TcpClient(host, port);
            }
            catch (SocketException ex)
            {
                Console.Error.WriteLine(host + ":" + port + ": " + ex.Message);
                return 1;
            }
            using (client)
            {
                stream = client.GetStream();
                // After an error (a refused upload, say) the service sends nothing more.
                stream.ReadTimeout = 10000;
                if (command == "download")
                    return Download(rest[1]);
                if (command == "scan")
                    Send("AMS_SCAN", rest[1]);
                else if (command == "online")
                    Send("AMS_OL", "");
                else if (command == "data")
                    Send("AMS_DATA", rest[1]);
                else
                {
                    byte[] file = File.ReadAllBytes(rest[2]);
                    Send("UPLOADFILE", rest[1]);
                    Send(file.Length.ToString(), Path.GetFileName(rest[2]));
                    string begin = Read();
                    Console.WriteLine(begin);
                    if (begin != "UPLOAD BEGIN")
                        return 1;
                    stream.Write(file, 0, file.Length);
                }
                Console.WriteLine(Read());
            }
            return 0;
        }

        /// <summary>
        /// The download protocol of port 6005: 32-byte "command;data" messages, then the file's bytes.
        /// </summary>
        static int Download(string outfile)
        {
            SendCommand("CONNECT", "");
            string reply = ReadCommand(32);
            Console.WriteLine(reply);
            if (reply != "STAT_OK;")
                return 1;
            SendCommand("DOWNLOADFILE", "");
            Console.WriteLine(ReadCommand(32));
            string size = ReadCommand(32);
            Console.WriteLine(size);
            if (!size.StartsWith("FILESIZE;"))
                return 1;
            byte[] file = ReadBytes(int.Parse(size.Substring(9)));
            SendCommand("STAT_OK", "");
            File.WriteAllBytes(outfile, file);
            Console.WriteLine("saved " + file.Length + " bytes to " + outfile);
            return 0;
        }

        static void SendCommand(string command, string data)
        {
            byte[] message = Encoding.Default.GetBytes((command + ";" + data).PadRight(32));
            stream.Write(message, 0, message.Length);
        }

        static string ReadCommand(int length)
        {
            return Encoding.Default.GetString(ReadBytes(length)).Trim();
        }

        static byte[] ReadBytes(int length)
        {
            byte[] data = new byte[length];
            int total = 0, n;
            while (total < length && (n = stream.Read(data, total, length - total)) > 0)
                total += n;
            if (total < length)
                throw new IOException("connection closed after " + total + " of " + length + " bytes");
            return data;
        }

        /// <summary>
        /// One message: the flag padded to 10 characters, the data, then spaces up to 512 bytes.
        /// </summary>
        static void Send(string flag, string data)
        {
            byte[] text = Encoding.Default.GetBytes(flag.PadRight(10) + data);
            byte[] message = new byte[512];
            for (int i = 0; i < message.Length; i++)
                message[i] = i < text.Length ? text[i] : (byte)' ';
            stream.Write(message, 0, message.Length);
        }

        /// <summary>
        /// One 512-byte reply, printed as flag and data.
        /// </summary>
        static string Read()
        {
            string text;
            try
            {
                text = Encoding.Default.GetString(ReadBytes(512));
            }
            catch (IOException)
            {
                return "(no reply)";
            }
            return text.Length > 10 ? text.Substring(0, 10).Trim() + " " + text.Substring(10).Trim() : text.Trim();
        }
    }
}
