// Stands in for the EPSG definition service (HTTP, loopback only): GET /<code> answers the code's
// WKT definition from the data file (lines "code;WKT"), any other request 404 "not found".
// CoreNET finds it through the environment: CORENET_EPSG_URL=http://127.0.0.1:<port>
//   dotnet run --project stubs -- epsg <port> [data-file]
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Stubs
{
    public sealed class EpsgService : IDisposable
    {
        private readonly TcpListener m_Listener;
        private readonly Dictionary<string, string> m_Definitions = new Dictionary<string, string>();

        public EpsgService(int port, string dataFile)
        {
            foreach (string line in File.ReadAllLines(dataFile))
            {
                int split = line.IndexOf(';');
                if (split > 0 && !line.StartsWith("#"))
                {
                    m_Definitions[line.Substring(0, split).Trim()] = line.Substring(split + 1).Trim();
                }
            }
            m_Listener = new TcpListener(IPAddress.Loopback, port);
            m_Listener.Start();
            new Thread(Accept) { IsBackground = true }.Start();
        }

        public int Port => ((IPEndPoint)m_Listener.LocalEndpoint).Port;

        public static int Run(string[] args)
        {
            int port = args.Length > 1 ? int.Parse(args[1]) : 8090;
            string file = args.Length > 2 ? args[2] : Path.Combine("stubs", "data", "epsg.txt");
            using (var service = new EpsgService(port, file))
            {
                Console.WriteLine($"EPSG service stand-in on http://127.0.0.1:{service.Port} ({service.m_Definitions.Count} codes); Ctrl+C ends.");
                Thread.Sleep(Timeout.Infinite);
            }
            return 0;
        }

        public void Dispose()
        {
            m_Listener.Stop();
        }

        private void Accept()
        {
            try
            {
                while (true)
                {
                    TcpClient client = m_Listener.AcceptTcpClient();
                    new Thread(() => Answer(client)) { IsBackground = true }.Start();
                }
            }
            catch (Exception e) when (e is SocketException || e is ObjectDisposedException || e is InvalidOperationException)
            {
                // stopped
            }
        }

        private void Answer(TcpClient client)
        {
            using (client)
            {
                try
                {
                    NetworkStream stream = client.GetStream();
                    var reader = new StreamReader(stream, Encoding.ASCII);
                    string[] request = (reader.ReadLine() ?? string.Empty).Split(' ');
                    while (!string.IsNullOrEmpty(reader.ReadLine()))
                    {
                        // skip the headers
                    }
                    string code = request.Length > 1 ? request[1].Trim('/') : string.Empty;
                    string body = null;
                    bool found = request[0] == "GET" && m_Definitions.TryGetValue(code, out body);
                    body = found ? body : "not found";
                    byte[] data = Encoding.UTF8.GetBytes(body);
                    string head = (found ? "HTTP/1.1 200 OK" : "HTTP/1.1 404 Not Found") +
                        "\r\nContent-Type: text/plain; charset=utf-8\r\nContent-Length: " + data.Length + "\r\nConnection: close\r\n\r\n";
                    byte[] headData = Encoding.ASCII.GetBytes(head);
                    stream.Write(headData, 0, headData.Length);
                    stream.Write(data, 0, data.Length);
                }
                catch (IOException)
                {
                    // the client went away
                }
            }
        }
    }
}
