// Stands in for a GNSS receiver that gives its NMEA output on a TCP port: it streams an NMEA log
// file to every client that connects, again and again, at a fixed number of lines per second.
// It answers the commands of board SIM-RX1 of 003's data/boards.xml: detection "$PSIMQ,VER",
// settings "$PSIMC,<OUT|BAUD|BASE|SAVE>,..." acknowledged, any other "$PSIM..." not acknowledged.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Stubs
{
    public sealed class Receiver : IDisposable
    {
        private readonly TcpListener m_Listener;
        private readonly string[] m_Lines;
        private readonly int m_LinesPerSecond;

        /// <summary>args: receiver &lt;port&gt; &lt;nmea-log&gt; [lines-per-second, default 10]</summary>
        public static int Run(string[] args)
        {
            if (args.Length < 3)
            {
                Console.Error.WriteLine("usage: Stubs receiver <port> <nmea-log> [lines-per-second]");
                return 2;
            }
            int rate = args.Length > 3 ? int.Parse(args[3]) : 10;
            using (Receiver receiver = new Receiver(int.Parse(args[1]), args[2], rate))
            {
                Console.WriteLine("receiver: streaming {0} on 127.0.0.1:{1}, Ctrl+C ends", args[2], receiver.Port);
                Thread.Sleep(Timeout.Infinite);
            }
            return 0;
        }

        /// <summary>Listens on 127.0.0.1:port (0 picks a free port, see Port).</summary>
        public Receiver(int port, string logPath, int linesPerSecond)
        {
            m_Lines = File.ReadAllLines(logPath);
            m_LinesPerSecond = linesPerSecond;
            m_Listener = new TcpListener(IPAddress.Loopback, port);
            m_Listener.Start();
            new Thread(Accept) { IsBackground = true }.Start();
        }

        public int Port { get { return ((IPEndPoint)m_Listener.LocalEndpoint).Port; } }

        private void Accept()
        {
            try
            {
                while (true)
                {
                    TcpClient client = m_Listener.AcceptTcpClient();
                    new Thread(() => Stream(client)) { IsBackground = true }.Start();
                }
            }
            catch (Exception e) when (e is SocketException || e is InvalidOperationException)
            {
                // the listener was stopped
            }
        }

        private void Stream(TcpClient client)
        {
            using (client)
            {
                try
                {
                    NetworkStream stream = client.GetStream();
                    new Thread(() => Answer(stream)) { IsBackground = true }.Start();
                    for (int i = 0; ; i = (i + 1) % m_Lines.Length)
                    {
                        byte[] line = Encoding.ASCII.GetBytes(m_Lines[i] + "\r\n");
                        lock (stream)
                        {
                            stream.Write(line, 0, line.Length);
                        }
                        Thread.Sleep(1000 / m_LinesPerSecond);
                    }
                }
                catch (IOException)
                {
                    // the client went away
                }
            }
        }

        /// <summary>Reads the client's command lines and writes each answer between the streamed lines.</summary>
        private static void Answer(NetworkStream stream)
        {
            try
            {
                StreamReader reader = new StreamReader(stream, Encoding.ASCII);
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    string reply = Reply(line.Trim());
                    if (reply != null)
                    {
                        byte[] bytes = Encoding.ASCII.GetBytes(reply + "\r\n");
                        lock (stream)
                        {
                            stream.Write(bytes, 0, bytes.Length);
                        }
                    }
                }
            }
            catch (Exception e) when (e is IOException || e is ObjectDisposedException)
            {
                // the client went away
            }
        }

        internal static string Reply(string command)
        {
            string[] fields = command.Split(',');
            if (command == "$PSIMQ,VER")
            {
                return "$PSIMR,VER,SIM-RX1,FW=1.4.2,SN=SR0001234";
            }
            if (fields[0] == "$PSIMC" && fields.Length > 1 && Array.IndexOf(new[] { "OUT", "BAUD", "BASE", "SAVE" }, fields[1]) >= 0)
            {
                return "$PSIMR,ACK," + fields[1];
            }
            return command.StartsWith("$PSIM") ? "$PSIMR,NAK," + (fields.Length > 1 ? fields[1] : string.Empty) : null;
        }

        public void Dispose()
        {
            m_Listener.Stop();
        }
    }
}
