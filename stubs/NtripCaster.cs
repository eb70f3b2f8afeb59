// Stands in for an NTRIP caster (NTRIP 1 over HTTP, loopback only): GET / answers the source table
// built from its own mountpoint list; GET /<mountpoint> with the right Basic authentication relays
// the mountpoint's RTCM 3 file to the client, over and over; NMEA lines the client sends are kept.
//   dotnet run --project stubs -- ntrip <port> [user] [password] [rtcm-file]
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Stubs
{
    public sealed class NtripCasterStub : IDisposable
    {
        public sealed class Mount
        {
            public string Name;
            public string RtcmFile;
            public bool Nmea;
        }

        private readonly TcpListener m_Listener;
        private readonly string m_Auth;
        private readonly List<Mount> m_Mounts;
        private readonly List<TcpClient> m_Clients = new List<TcpClient>();

        /// <summary>Milliseconds between two rounds of a mountpoint's file.</summary>
        public int Interval = 1000;
        public readonly List<string> NmeaReceived = new List<string>();

        public NtripCasterStub(int port, string user, string password, IEnumerable<Mount> mounts)
        {
            m_Auth = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(user + ":" + password));
            m_Mounts = mounts.ToList();
            m_Listener = new TcpListener(IPAddress.Loopback, port);
            m_Listener.Start();
            new Thread(Accept) { IsBackground = true }.Start();
        }

        public int Port => ((IPEndPoint)m_Listener.LocalEndpoint).Port;

        public static int Run(string[] args)
        {
            int port = args.Length > 1 ? int.Parse(args[1]) : 2101;
            string file = args.Length > 4 ? args[4] : Path.Combine(AppContext.BaseDirectory, "data", "rtcm3.bin");
            var mounts = new[]
            {
                new Mount { Name = "STUB_RTCM3", RtcmFile = file },
                new Mount { Name = "STUB_VRS", RtcmFile = file, Nmea = true },
                new Mount { Name = "STUB_TRANS", RtcmFile = Path.Combine(AppContext.BaseDirectory, "data", "rtcm-trans.bin") },
            };
            using (var caster = new NtripCasterStub(port, args.Length > 2 ? args[2] : "user", args.Length > 3 ? args[3] : "pass", mounts))
            {
                Console.WriteLine($"NTRIP caster stand-in on 127.0.0.1:{caster.Port}, mountpoints {string.Join(", ", mounts.Select(m => m.Name))}; Ctrl+C ends.");
                Thread.Sleep(Timeout.Infinite);
            }
            return 0;
        }

        /// <summary>Closes every client connection (the caster drops the links).</summary>
        public void DropClients()
        {
            lock (m_Clients)
            {
                m_Clients.ForEach(c => c.Close());
                m_Clients.Clear();
            }
        }

        public void Dispose()
        {
            m_Listener.Stop();
            DropClients();
        }

        private void Accept()
        {
            try
            {
                while (true)
                {
                    TcpClient client = m_Listener.AcceptTcpClient();
                    lock (m_Clients) m_Clients.Add(client);
                    new Thread(() => Serve(client)) { IsBackground = true }.Start();
                }
            }
            catch (Exception) { }
        }

        private void Serve(TcpClient client)
        {
            try
            {
                NetworkStream stream = client.GetStream();
                var reader = new StreamReader(stream, Encoding.ASCII);
                string[] request = (reader.ReadLine() ?? "").Split(' ');
                string auth = null, line;
                while (!string.IsNullOrEmpty(line = reader.ReadLine()))
                {
                    if (line.StartsWith("Authorization:", StringComparison.OrdinalIgnoreCase))
                        auth = line.Substring(14).Trim();
                }
                string path = request.Length > 1 ? request[1].TrimStart('/') : "";
                Mount mount = m_Mounts.FirstOrDefault(m => m.Name == path);
                if (path.Length == 0 || mount == null)
                {
                    // NTRIP 1: an unknown mountpoint is answered with the source table
                    var table = new StringBuilder();
                    foreach (Mount m in m_Mounts)
                        table.Append($"STR;{m.Name};Stub {m.Name};RTCM 3.2;1005(10),1077(1),1087(1);2;GPS+GLO;STUB;DEU;52.52;13.40;{(m.Nmea ? 1 : 0)};0;CoreNET stub;none;B;N;9600;\r\n");
                    table.Append("ENDSOURCETABLE\r\n");
                    Write(stream, $"SOURCETABLE 200 OK\r\nServer: NTRIP stub\r\nContent-Type: text/plain\r\nContent-Length: {table.Length}\r\n\r\n{table}");
                }
                else if (auth != m_Auth)
                {
                    Write(stream, "HTTP/1.0 401 Unauthorized\r\nWWW-Authenticate: Basic realm=\"/" + mount.Name + "\"\r\n\r\n");
                }
                else
                {
                    Write(stream, "ICY 200 OK\r\n");
                    new Thread(() => ReadNmea(reader)) { IsBackground = true }.Start();
                    byte[] data = File.ReadAllBytes(mount.RtcmFile);
                    while (true)
                    {
                        // Unlike a real caster, which relays a base station's live RTCM stream,
                        // this stub sends the whole file again every Interval milliseconds, so the
                        // client receives the same messages each round.
                        stream.Write(data, 0, data.Length);
                        Thread.Sleep(Interval);
                    }
                }
            }
            catch (Exception) { }
            client.Close();
            lock (m_Clients) m_Clients.Remove(client);
        }

        private void ReadNmea(StreamReader reader)
        {
            try
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    // The lines are only stored; a real VRS mountpoint would use the client's GGA
                    // position to compute its corrections, but this stub sends the same file
                    // whatever position arrives.
                    lock (NmeaReceived) NmeaReceived.Add(line);
                }
            }
            catch (Exception) { }
        }

        private static void Write(Stream stream, string text)
        {
            byte[] data = Encoding.ASCII.GetBytes(text);
            stream.Write(data, 0, data.Length);
        }
    }
}
