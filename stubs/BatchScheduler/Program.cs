// Stand-in for the network-management host's batch scheduler, a host program that is not here. It
// listens on this machine at the configured port (BrivoVanScheduleBatchTask.port, 9800 unless given),
// reads each command that the collector service sends, decrypts it with the project's Tools.Crypt and
// the key its sender uses, prints what it holds (the header, the action or count character, each
// length-prefixed parameter) and answers. It runs no batch job.
// Usage: mono BatchScheduler.exe [port]
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Rennonor.BrivoVan.ReportPlugInManagement.Tools;

namespace BatchSchedulerStandIn
{
    static class Program
    {
        /// <summary>The keys of the two senders, as they stand in their code.</summary>
        static readonly string[] SenderKeys = { "<protocol-key>", "CRYPT_KEY_PLACEHOLDER" };
        const string Header = "101  101  ";

        static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 9800;
            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("Batch scheduler stand-in on 127.0.0.1:" + port);
            while (true)
            {
                using (TcpClient client = listener.AcceptTcpClient())
                {
                    NetworkStream stream = client.GetStream();
                    byte[] received = Receive(stream);
                    Console.WriteLine(Describe(received));
                    byte[] answer = Encoding.ASCII.GetBytes("OK");
                    stream.Write(answer, 0, answer.Length);
                }
            }
        }

        static byte[] Receive(NetworkStream stream)
        {
            MemoryStream data = new MemoryStream();
            byte[] buffer = new byte[4096];
            do
            {
                int n = stream.Read(buffer, 0, buffer.Length);
                if (n <= 0) break;
                data.Write(buffer, 0, n);
                Thread.Sleep(50);
            } while (stream.DataAvailable);
            return data.ToArray();
        }

        /// <summary>The decrypted command, or a note that no sender's key opens it.</summary>
        public static string Describe(byte[] received)
        {
            foreach (string key in SenderKeys)
            {
                string text = Encoding.GetEncoding(28591).GetString(Crypt.DeCrypt(received, Encoding.ASCII.GetBytes(key))).TrimEnd('\0');
                if (!text.StartsWith(Header) || text.Length <= Header.Length) continue;
                StringBuilder report = new StringBuilder();
                int code = text[Header.Length];
                report.Append("header \"" + Header + "\", " + (code == 1 ? "action 1 (start)" : "code " + code + " (refresh)"));
                int pos = Header.Length + 1;
                while (pos < text.Length)
                {
                    int length = text[pos++];
                    string parameter = text.Substring(pos, Math.Min(length, text.Length - pos));
                    pos += parameter.Length;
                    report.Append("\n  parameter (" + length + "): " + parameter);
                }
                return report.ToString();
            }
            return "unreadable command of " + received.Length + " bytes";
        }
    }
}
