/*
 * Supplies NTRIP caster lists and source tables as native caster lists. Caster lists come from a
 * built-in table or from an XML file. A source table is fetched by sending GET / through Request,
 * which connects, writes an NTRIP 1 request and reads the answer's head. FetchSourceTable then
 * reads STR lines from the same connection, and ParseStr turns each line into an entry. Request
 * hands an open TcpClient to its caller only for Stream and SourceTable answers, and that caller
 * must close it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Xml.Linq;

namespace valrarix
{
    /// <summary>
    /// The caster lists and the NTRIP (version 1, over HTTP) requests that the table and the
    /// server's NTRIP client share.
    /// </summary>
    internal unsafe partial struct CNtripTable
    {
        /// <summary>
        /// The outcome of Request; ErrorOf turns the failing outcomes into ErrorTexts codes.
        /// </summary>
        internal enum Answer { Failed, Stream, SourceTable, Unauthorized, NotFound, Bad }

        /// <summary>
        /// Milliseconds, used both as the connect wait and as the socket's send and receive
        /// timeouts.
        /// </summary>
        internal const int TimeoutMs = 5000;

        /// <summary>The built-in list of public casters: country;name;host;port;info.</summary>
        private static readonly string[] s_Casters =
        {
            "Deutschland;BKG EUREF-IP;euref-ip.net;2101;EUREF-Stationen (BKG, Registrierung)",
            "Deutschland;BKG IGS-IP;igs-ip.net;2101;IGS-Stationen (BKG, Registrierung)",
            "Deutschland;BKG Produkte;products.igs-ip.net;2101;Bahn- und Uhrkorrekturen (BKG, Registrierung)",
            "Deutschland;BKG MGEX;mgex.igs-ip.net;2101;Multi-GNSS-Stationen (BKG, Registrierung)",
            "Frankreich;Centipede;caster.centipede.fr;2101;RTK-Basisnetz der Gemeinschaft",
            "Spanien;IGN ERGNSS;ergnss-tr.ign.es;2101;Spanisches Referenznetz (Registrierung)",
            "USA;RTK2go;rtk2go.com;2101;Offener Community-Caster",
            "USA;UNAVCO;rtgpsout.unavco.org;2101;Echtzeitdaten des UNAVCO-Netzes (Registrierung)",
            "Australien;Geoscience Australia;ntrip.data.gnss.ga.gov.au;2101;Australisches Referenznetz (Registrierung)",
        };

        internal static CNtripTable* Create()
        {
            return Heap.New<CNtripTable>(new NativeData());
        }

        internal static void Delete(CNtripTable* p)
        {
            Heap.Delete(p);
        }

        internal static NativeCasterList* loadCasters(CNtripTable* p)
        {
            List<NtripEntry> casters = new List<NtripEntry>();
            foreach (string line in s_Casters)
            {
                string[] f = line.Split(';');
                // Each built-in line splits into country, name, host, port and info in that order,
                // and built-in casters never ask for NMEA.
                casters.Add(NewCaster(f[0], f[1], f[2], ushort.Parse(f[3], CultureInfo.InvariantCulture), f[4], false));
            }
            return NativeCasterList.Create(casters);
        }

        /// <summary>
        /// Reads a caster list: &lt;casters&gt; with one &lt;caster country name host port [info]
        /// [nmea]/&gt; per caster. A file that is missing or not of this form gives null.
        /// </summary>
        internal static NativeCasterList* loadCasters(CNtripTable* p, char* xmlFile)
        {
            // One bad caster element rejects the whole file with null, and so does any exception
            // while loading, such as a missing file or malformed XML.
            List<NtripEntry> casters = new List<NtripEntry>();
            try
            {
                XElement root = XDocument.Load(new string(xmlFile)).Root;
                if (root.Name.LocalName != "casters")
                {
                    return null;
                }
                foreach (XElement c in root.Elements("caster"))
                {
                    string country = (string)c.Attribute("country"), name = (string)c.Attribute("name");
                    string host = (string)c.Attribute("host"), nmea = (string)c.Attribute("nmea");
                    // NumberStyles.None accepts plain digits only, so a missing port, "+2101", "
                    // 2101", 0 or anything above 65535 all reject the file.
                    if (string.IsNullOrEmpty(country) || string.IsNullOrEmpty(name) || string.IsNullOrEmpty(host)
                        || !ushort.TryParse((string)c.Attribute("port"), NumberStyles.None, CultureInfo.InvariantCulture, out ushort port)
                        || port == 0)
                    {
                        return null;
                    }
                    // The nmea attribute counts as set only when it is exactly 1 or true; info
                    // defaults to an empty string.
                    casters.Add(NewCaster(country, name, host, port, (string)c.Attribute("info") ?? string.Empty,
                        nmea == "1" || nmea == "true"));
                }
            }
            catch (Exception)
            {
                return null;
            }
            return NativeCasterList.Create(casters);
        }

        /// <summary>The streams of a caster's source table; null if it cannot be had.</summary>
        internal static NativeCasterList* loadStreams(CNtripTable* p, sbyte* host, ushort port)
        {
            // The error code is dropped here, so callers see only null for any failure.
            List<NtripEntry> streams = FetchSourceTable(new string(host), port, out uint error);
            return streams == null ? null : NativeCasterList.Create(streams);
        }

        private static NtripEntry NewCaster(string country, string name, string host, ushort port, string info, bool nmea)
        {
            NtripEntry entry = new NtripEntry { Port = port, SendNmea = nmea };
            entry[CNtripSource.Fields.Country] = country;
            entry[CNtripSource.Fields.Name] = name;
            entry[CNtripSource.Fields.Host] = host;
            entry[CNtripSource.Fields.Info] = info;
            return entry;
        }

        /// <summary>
        /// GET / of the caster: its STR records as entries, or null with the error code
        /// (ErrorTexts.NTRIP_*).
        /// </summary>
        internal static List<NtripEntry> FetchSourceTable(string host, ushort port, out uint error)
        {
            // No user is given, so the request carries no Authorization header.
            Answer answer = Request(host, port, "/", null, null, out TcpClient client);
            // A Stream answer is also read as table lines; for every other answer, Request has
            // already closed the client and set it to null.
            if (answer != Answer.SourceTable && answer != Answer.Stream)
            {
                client?.Close();
                error = ErrorOf(answer);
                return null;
            }
            List<NtripEntry> streams = new List<NtripEntry>();
            // Disposing the client ends the connection whether reading finishes or throws.
            using (client)
            {
                try
                {
                    NetworkStream stream = client.GetStream();
                    string line;
                    // Reading stops at ENDSOURCETABLE or when the caster closes the connection;
                    // CAS, NET and any other lines are dropped because ParseStr returns null for
                    // them.
                    while ((line = ReadLine(stream)) != null && line != "ENDSOURCETABLE")
                    {
                        NtripEntry entry = ParseStr(line);
                        if (entry != null)
                        {
                            streams.Add(entry);
                        }
                    }
                }
                catch (Exception)
                {
                    // A read that runs past the receive timeout throws, and the entries read so
                    // far are discarded.
                    error = ErrorTexts.NTRIP_BAD_ANSWER;
                    return null;
                }
            }
            error = 0;
            return streams;
        }

        /// <summary>
        /// One STR record: STR;mountpoint;identifier;format;format-details;carrier;nav-system;
        /// network;country;latitude;longitude;nmea;solution;generator;compr-encryp;authentication;...
        /// </summary>
        internal static NtripEntry ParseStr(string line)
        {
            // A record needs at least 16 fields (indices 0 to 15) and a non-empty mountpoint, so a
            // line STR;MP with only 10 fields gives null. The carrier, latitude, longitude and
            // solution fields (5, 9, 10, 12) are not kept, and SendNmea is set only when field 11
            // is exactly 1.
            string[] f = line.Split(';');
            if (f.Length < 16 || f[0] != "STR" || f[1].Length == 0)
            {
                return null;
            }
            NtripEntry entry = new NtripEntry { SendNmea = f[11] == "1" };
            entry[CNtripSource.Fields.Mountpoint] = f[1];
            entry[CNtripSource.Fields.Identifier] = f[2];
            entry[CNtripSource.Fields.Format] = f[3];
            entry[CNtripSource.Fields.FormatDetails] = f[4];
            entry[CNtripSource.Fields.NavSystem] = f[6];
            entry[CNtripSource.Fields.Network] = f[7];
            entry[CNtripSource.Fields.Country] = f[8];
            entry[CNtripSource.Fields.Generator] = f[13];
            entry[CNtripSource.Fields.Compression] = f[14];
            entry[CNtripSource.Fields.Authentication] = f[15];
            return entry;
        }

        /// <summary>
        /// Bad falls through to the default.
        /// </summary>
        internal static uint ErrorOf(Answer answer)
        {
            switch (answer)
            {
                case Answer.Failed: return ErrorTexts.NTRIP_CONNECT;
                case Answer.Unauthorized: return ErrorTexts.NTRIP_UNAUTHORIZED;
                case Answer.NotFound: return ErrorTexts.NTRIP_NO_MOUNTPOINT;
                default: return ErrorTexts.NTRIP_BAD_ANSWER;
            }
        }

        /// <summary>
        /// Sends an NTRIP 1 request (GET path, Basic authentication when user is given) and reads
        /// the answer's head. On Stream and SourceTable the client is left open at the data.
        /// </summary>
        internal static Answer Request(string host, ushort port, string path, string user, string password, out TcpClient client)
        {
            client = new TcpClient();
            try
            {
                // Wait returns false when the connection is not made within TimeoutMs; errors such
                // as an unknown host come out as an exception from Wait and are caught below.
                if (!client.ConnectAsync(host, port).Wait(TimeoutMs))
                {
                    client.Close();
                    client = null;
                    return Answer.Failed;
                }
            }
            catch (Exception)
            {
                client.Close();
                client = null;
                return Answer.Failed;
            }
            try
            {
                // From here on, a stalled read or write throws after TimeoutMs instead of
                // blocking.
                client.ReceiveTimeout = TimeoutMs;
                client.SendTimeout = TimeoutMs;
                NetworkStream stream = client.GetStream();
                StringBuilder request = new StringBuilder();
                // The request is in HTTP/1.0 form, names the port in the Host header and ends with
                // an empty line.
                request.Append("GET ").Append(path).Append(" HTTP/1.0\r\n");
                request.Append("Host: ").Append(host).Append(':').Append(port).Append("\r\n");
                request.Append("User-Agent: NTRIP CoreNET/1.0\r\n");
                if (user != null)
                {
                    // Basic authentication sends the Base64 of the UTF-8 bytes of the user, a
                    // colon and the password; a null password adds nothing after the colon.
                    string auth = Convert.ToBase64String(Encoding.UTF8.GetBytes(user + ":" + password));
                    request.Append("Authorization: Basic ").Append(auth).Append("\r\n");
                }
                request.Append("\r\n");
                byte[] data = Encoding.ASCII.GetBytes(request.ToString());
                stream.Write(data, 0, data.Length);

                string status = ReadLine(stream) ?? string.Empty;
                // An ICY 200 status returns at once without reading any header lines, so the
                // stream is left just after the status line.
                if (status.StartsWith("ICY 200", StringComparison.Ordinal))
                {
                    return Answer.Stream;
                }
                bool table = status.StartsWith("SOURCETABLE 200", StringComparison.Ordinal);
                // Any HTTP/1.x status containing " 200" counts as success, and so does SOURCETABLE
                // 200.
                bool ok = table || (status.StartsWith("HTTP/1.", StringComparison.Ordinal) && status.Contains(" 200"));
                string line;
                // Header lines are read up to the blank line that ends the head, or to the end of
                // the stream; a Content-Type containing sourcetable in lower case marks the answer
                // as a table.
                while (!string.IsNullOrEmpty(line = ReadLine(stream)))
                {
                    table |= line.StartsWith("Content-Type:", StringComparison.OrdinalIgnoreCase) && line.Contains("sourcetable");
                }
                if (ok)
                {
                    return table ? Answer.SourceTable : Answer.Stream;
                }
                client.Close();
                client = null;
                // For example, HTTP/1.1 401 Unauthorized gives Unauthorized and HTTP/1.0 404 Not
                // Found gives NotFound; any other non-200 status, including an empty one, gives
                // Bad.
                return status.Contains(" 401") ? Answer.Unauthorized : status.Contains(" 404") ? Answer.NotFound : Answer.Bad;
            }
            catch (Exception)
            {
                client.Close();
                client = null;
                return Answer.Bad;
            }
        }

        /// <summary>One text line (CR/LF removed); null at the end of the stream.</summary>
        internal static string ReadLine(Stream stream)
        {
            // Reading one byte at a time takes nothing past the newline from the network stream,
            // so the data after the head stays unread for the caller.
            MemoryStream line = new MemoryStream();
            int b;
            while ((b = stream.ReadByte()) >= 0 && b != '\n')
            {
                // CR bytes are dropped wherever they occur, so both CRLF and bare LF endings work.
                if (b != '\r')
                {
                    line.WriteByte((byte)b);
                }
            }
            // An empty line returns an empty string, which ends the header loop in Request. Null
            // comes only when the stream ends before any byte is read, so a last line without a
            // newline is still returned.
            if (b < 0 && line.Length == 0)
            {
                return null;
            }
            return Encoding.UTF8.GetString(line.ToArray());
        }
    }
}
