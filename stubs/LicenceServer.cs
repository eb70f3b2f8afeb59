// Stand-in for the licence server (CoreNET finds it through the setting CORENET_LICENCE_URL).
// It refuses every request: a full licence request (POST /full) gets 404 with the server's
// "item not found" code 102 (the TAN is unknown), anything else 403 with code 1. The body is
// "ErrorCode=<n>" and "ErrorText=<text>" lines. It grants no licence: there is no signing key.
//   dotnet run --project stubs -- licence <port>     (then CORENET_LICENCE_URL=http://127.0.0.1:<port>)
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Stubs
{
    public static class LicenceServer
    {
        /// <summary>Listens on 127.0.0.1:port (0: a free port) and answers in the background; stop the listener to end.</summary>
        public static TcpListener Start(int port)
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Task.Run(async () =>
            {
                while (true)
                {
                    TcpClient client;
                    try
                    {
                        client = await listener.AcceptTcpClientAsync();
                    }
                    catch (Exception ex) when (ex is ObjectDisposedException || ex is SocketException || ex is InvalidOperationException)
                    {
                        return;
                    }
                    _ = Task.Run(() => Answer(client));
                }
            });
            return listener;
        }

        public static int Run(string[] args)
        {
            TcpListener listener = Start(args.Length > 1 ? int.Parse(args[1]) : 0);
            Console.WriteLine("licence server stand-in on http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + " (refuses every request); Ctrl+C ends.");
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }

        private static void Answer(TcpClient client)
        {
            using (client)
            using (NetworkStream stream = client.GetStream())
            {
                StreamReader reader = new StreamReader(stream, Encoding.ASCII);
                string requestLine = reader.ReadLine() ?? string.Empty;
                string line;
                int length = 0;
                while (!string.IsNullOrEmpty(line = reader.ReadLine()))
                {
                    if (line.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase))
                        length = int.Parse(line.Substring(15).Trim());
                }
                // The request is read to its end (and then ignored) so that closing sends no reset.
                char[] request = new char[length];
                for (int read = 0, n; read < length && 0 < (n = reader.Read(request, read, length - read)); read += n)
                {
                }
                bool full = requestLine.StartsWith("POST ") && requestLine.Contains("/full ");
                string body = full
                    ? "ErrorCode=102\nErrorText=The TAN is not known.\n"
                    : "ErrorCode=1\nErrorText=This licence server grants no licences.\n";
                string status = full ? "404 Not Found" : "403 Forbidden";
                byte[] data = Encoding.UTF8.GetBytes(body);
                byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Type: text/plain; charset=utf-8\r\nContent-Length: " + data.Length + "\r\nConnection: close\r\n\r\n");
                stream.Write(head, 0, head.Length);
                stream.Write(data, 0, data.Length);
            }
        }
    }
}
