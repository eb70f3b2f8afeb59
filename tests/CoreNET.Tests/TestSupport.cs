/*
 * Shared test plumbing: static helpers for ports, polling, repository paths and NMEA checksums,
 * plus base classes that own what a test starts. LoopbackTest collects disposables and temporary
 * files, then releases them in reverse order when xUnit disposes the test instance. ServerTest
 * builds on it to start a fresh server on a free port for every test. LoopbackReceiver is the TCP
 * peer for the server's input: one thread accepts a single connection and repeats Lines, another
 * stores incoming bytes and answers complete lines.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using CoreNET;
using Xunit;

namespace CoreNET.Tests
{
    /// <summary>The set-up the test classes share: loopback ports, waiting, repository files, NMEA checksums.</summary>
    internal static class TestSupport
    {
        /// <summary>
        /// The compile-time path of this source file is passed through CallerFilePath. From
        /// '…/tests/CoreNET.Tests/TestSupport.cs', the directory plus '..', '..' gives the
        /// repository root, so the source tree must exist where the tests run.
        /// </summary>
        private static readonly string s_Root = Root();

        private static string Root([CallerFilePath] string thisFile = "")
        {
            return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(thisFile), "..", ".."));
        }

        /// <summary>A file of the repository, e.g. RepoFile("stubs", "data", "rtcm3.bin").</summary>
        internal static string RepoFile(params string[] parts)
        {
            // The root goes first and the parts follow, e.g. RepoFile("stubs", "data") gives
            // '<root>/stubs/data'.
            return Path.Combine(new[] { s_Root }.Concat(parts).ToArray());
        }

        internal static ushort FreePort()
        {
            // Port 0 lets the system pick an unused port; it is read back from the bound endpoint
            // and the listener is stopped to free it again.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            ushort port = (ushort)((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        /// <summary>True as soon as the condition holds, false when it still fails after the timeout.</summary>
        internal static bool Eventually(Func<bool> condition, int timeoutMs = 5000)
        {
            // The condition is checked before the first sleep, so one that already holds returns
            // at once. Otherwise it is polled every 10 ms until it holds or the UTC deadline has
            // passed.
            DateTime end = DateTime.UtcNow.AddMilliseconds(timeoutMs);
            while (!condition())
            {
                if (DateTime.UtcNow > end)
                {
                    return false;
                }
                Thread.Sleep(10);
            }
            return true;
        }

        internal static void WaitFor(Func<bool> condition, int timeoutMs = 5000)
        {
            Assert.True(Eventually(condition, timeoutMs), "timed out");
        }

        internal static string[] Snapshot(List<string> events)
        {
            // Event handlers add to the list under the same lock, so the copy is taken under it
            // and the caller works on an array that no longer changes.
            lock (events) return events.ToArray();
        }

        /// <summary>"$" + body + "*" + its checksum.</summary>
        internal static string Nmea(string body)
        {
            // This is an XOR of every character of the body, without '$' and '*', written as two
            // uppercase hex digits. For example, Nmea("A") gives '$A*41', since 'A' is 0x41.
            byte sum = 0;
            foreach (char c in body)
            {
                sum ^= (byte)c;
            }
            return "$" + body + "*" + sum.ToString("X2", CultureInfo.InvariantCulture);
        }
    }

    /// <summary>A test class that owns what it starts (disposed in reverse order) and the temporary files it writes.</summary>
    public abstract class LoopbackTest : IDisposable
    {
        private readonly List<IDisposable> m_Owned = new List<IDisposable>();
        private readonly List<string> m_Files = new List<string>();

        public virtual void Dispose()
        {
            // Reverse order disposes what was owned last first, so an item taken after another,
            // such as an input opened on a running server, goes before it. Files are deleted only
            // after all owned items are disposed.
            for (int i = m_Owned.Count - 1; i >= 0; i--)
            {
                m_Owned[i].Dispose();
            }
            m_Files.ForEach(File.Delete);
        }

        protected T Own<T>(T item) where T : IDisposable
        {
            m_Owned.Add(item);
            return item;
        }

        /// <summary>Runs the action when the test ends.</summary>
        protected void AtEnd(Action action)
        {
            // Wrapping the action as a disposable places it in the same reverse order as
            // everything else owned.
            Own(new Undo { Do = action });
        }

        private sealed class Undo : IDisposable
        {
            internal Action Do;
            public void Dispose() { Do(); }
        }

        /// <summary>A new temporary file path, deleted at the end; the file holds the content (none if null).</summary>
        protected string TempFile(string content, string extension = ".tmp")
        {
            // The 'N' GUID format is 32 hex digits without hyphens, which keeps parallel tests
            // from sharing a path. With null content no file is written, yet the path is still
            // recorded; File.Delete does not throw when the file does not exist.
            string path = Path.Combine(Path.GetTempPath(), "corenet-" + Guid.NewGuid().ToString("N") + extension);
            if (content != null)
            {
                File.WriteAllText(path, content);
            }
            m_Files.Add(path);
            return path;
        }

        /// <summary>A log file with the lines, each ended by CR LF.</summary>
        protected string LogFile(params string[] lines)
        {
            // For example, LogFile("a", "b") writes 'a\r\nb\r\n' into a '.nmea' file.
            return TempFile(string.Concat(lines.Select(l => l + "\r\n")), ".nmea");
        }

        /// <summary>A server started on a free loopback port.</summary>
        protected IpcNMEAServer StartServer(out ushort port)
        {
            IpcNMEAServer server = Own(new IpcNMEAServer());
            port = TestSupport.FreePort();
            Assert.True(server.StartServer(port));
            return server;
        }

        /// <summary>A client of the server on the port; with a list, it records its events by name, in order.</summary>
        protected IpcNMEAClient Client(ushort port, List<string> events = null)
        {
            IpcNMEAClient client = Own(new IpcNMEAClient());
            Assert.True(client.StartClient("localhost", port));
            if (events != null)
            {
                // Each handler records a fixed name plus the detail tests compare: the device for
                // open and close, the mask for missing strings, the GPS quality for GGA and the
                // text for raw lines.
                void Add(string e) { lock (events) events.Add(e); }
                client.OnNMEAStatusOpened += dev => Add("opened " + dev);
                client.OnNMEAStatusClosed += dev => Add("closed " + dev);
                client.OnNMEADataMissing += since => Add("data missing");
                client.OnNMEAStringsMissing += (mask, since) => Add("missing " + mask);
                client.OnNMEAReceivedEvent += nmea => Add("NMEA");
                client.OnGGAReceivedEvent += gga => Add("GGA " + gga.GPSQuality);
                client.OnGSAReceivedEvent += gsa => Add("GSA");
                client.OnGSVReceivedEvent += gsv => Add("GSV");
                client.OnGSVCompleteEvent += gsv => Add("GSV cycle");
                client.OnRMCReceivedEvent += rmc => Add("RMC");
                client.OnGSTReceivedEvent += gst => Add("GST");
                client.OnHDTReceivedEvent += hdt => Add("HDT");
                client.OnRawLineReceived += (dev, line, binary) => Add("line " + line);
                client.OnRawDataReceived += (dev, data) => Add("bytes");
            }
            return client;
        }

        /// <summary>Opens the server's TCP input to the receiver.</summary>
        protected void ConnectInput(IpcNMEAServer server, LoopbackReceiver receiver)
        {
            // The mode object is owned as well, so it is disposed before the server and the
            // receiver that were owned earlier.
            Assert.True(server.StartTcpIpReader(Own(new TcpIpMode { IpAddress = "127.0.0.1", PortNr = receiver.Port })));
        }
    }

    /// <summary>A test class with a server started on a free loopback port for each test.</summary>
    public abstract class ServerTest : LoopbackTest
    {
        protected readonly IpcNMEAServer m_Server;
        protected readonly ushort m_Port;

        protected ServerTest()
        {
            // xUnit creates a new instance for each test, so every test gets its own server and
            // port, and LoopbackTest.Dispose tears them down.
            m_Server = StartServer(out m_Port);
        }

        protected IpcNMEAClient Client(List<string> events) => Client(m_Port, events);
    }

    /// <summary>
    /// A receiver on a loopback port for the server's TCP input: it keeps the bytes it gets, answers each
    /// line by the function (null: no answer), sends Lines every 100 ms and what Send is given.
    /// </summary>
    public sealed class LoopbackReceiver : IDisposable
    {
        /// <summary>
        /// Port 0 binds a free loopback port, which Port reads back after Start in the constructor.
        /// </summary>
        private readonly TcpListener m_Listener = new TcpListener(IPAddress.Loopback, 0);
        private readonly MemoryStream m_Received = new MemoryStream();
        private readonly ManualResetEventSlim m_Connected = new ManualResetEventSlim();
        private readonly Func<string, string> m_Answer;
        private volatile bool m_Disposed;
        private TcpClient m_Client;
        private NetworkStream m_Stream;
        /// <summary>
        /// Tests may replace this array at any time; volatile makes the Serve thread see the new
        /// array on its next 100 ms round.
        /// </summary>
        internal volatile string[] Lines = new string[0];

        internal LoopbackReceiver(Func<string, string> answer = null)
        {
            m_Answer = answer;
            m_Listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        internal ushort Port => (ushort)((IPEndPoint)m_Listener.LocalEndpoint).Port;

        internal byte[] Received
        {
            // A copy is taken under the lock the Read thread writes under, so the bytes never
            // change under the caller.
            get { lock (m_Received) return m_Received.ToArray(); }
        }

        internal void Send(string text)
        {
            // m_Stream stays null until Serve accepts the connection, so sending waits up to 5 s
            // for it.
            Assert.True(m_Connected.Wait(5000), "the input did not connect");
            Write(text);
        }

        private void Write(string text)
        {
            byte[] data = Encoding.ASCII.GetBytes(text);
            // The ManualResetEventSlim object doubles as the write lock, so repeated Lines, Send
            // and answers from Read never interleave their bytes on the stream.
            lock (m_Connected) m_Stream.Write(data, 0, data.Length);
        }

        private void Serve()
        {
            try
            {
                // Exactly one connection is accepted, and the stream is set before m_Connected is
                // signalled, so Send never sees it unset.
                m_Client = m_Listener.AcceptTcpClient();
                m_Stream = m_Client.GetStream();
                m_Connected.Set();
                new Thread(Read) { IsBackground = true }.Start();
                while (!m_Disposed)
                {
                    foreach (string line in Lines)
                    {
                        Write(line + "\r\n");
                    }
                    Thread.Sleep(100);
                }
            }
            catch (Exception e) when (e is IOException || e is SocketException || e is ObjectDisposedException || e is InvalidOperationException)
            {
            }
        }

        private void Read()
        {
            byte[] buffer = new byte[4096];
            StringBuilder line = new StringBuilder();
            int count;
            try
            {
                // Read returns 0 when the server closes the connection, which ends the loop. All
                // bytes are stored whether or not they are answered.
                while ((count = m_Stream.Read(buffer, 0, buffer.Length)) > 0)
                {
                    lock (m_Received) m_Received.Write(buffer, 0, count);
                    for (int i = 0; i < count && m_Answer != null; i++)
                    {
                        // Bytes are taken as ASCII characters, and a partial line stays in the
                        // builder across reads. For example, '$PSIMQ,VER\r\n' hands '$PSIMQ,VER'
                        // to the answer function once the '\n' arrives.
                        if (buffer[i] != '\n')
                        {
                            line.Append((char)buffer[i]);
                            continue;
                        }
                        string answer = m_Answer(line.ToString().TrimEnd('\r'));
                        line.Clear();
                        if (answer != null)
                        {
                            Write(answer + "\r\n");
                        }
                    }
                }
            }
            catch (Exception e) when (e is IOException || e is ObjectDisposedException)
            {
            }
        }

        public void Dispose()
        {
            // The flag stops the Serve loop, stopping the listener ends a pending accept, and
            // disposing the client closes the stream Read blocks on. m_Client is null if nothing
            // ever connected.
            m_Disposed = true;
            m_Listener.Stop();
            m_Client?.Dispose();
        }
    }
}
