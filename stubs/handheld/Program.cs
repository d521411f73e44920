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
// Host and port default to 127.0.0.1:6004. Every reply is printed.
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
            int port = 6004;
            List<string> rest = new List<string>();
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--host" && i + 1 < args.Length) host = args[++i];
                else if (args[i] == "--port" && i + 1 < args.Length) port = int.Parse(args[++i]);
                else rest.Add(args[i]);
            }
            string command = rest.Count > 0 ? rest[0] : "";
            if (!(command == "scan" && rest.Count == 2 || command == "online" && rest.Count == 1
                || command == "data" && rest.Count == 2 || command == "upload" && rest.Count == 3))
            {
                Console.Error.WriteLine("usage: Handheld.exe [--host H] [--port P] scan <barcode> | online | data \"<key:value;...>\" | upload <userid> <file>");
                return 2;
            }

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
            byte[] reply = new byte[512];
            int total = 0, n;
            try
            {
                while (total < reply.Length && (n = stream.Read(reply, total, reply.Length - total)) > 0)
                    total += n;
            }
            catch (IOException)
            {
                return "(no reply)";
            }
            string text = Encoding.Default.GetString(reply, 0, total);
            return text.Length > 10 ? text.Substring(0, 10).Trim() + " " + text.Substring(10).Trim() : text.Trim();
        }
    }
}
