/*
 * Loads the board command lists of a boards.xml file and keeps them behind a native CNMEACmdList
 * handle. Load parses the whole file into a fresh list and only then moves it into Version and
 * Boards, so a file that fails part way leaves an empty list rather than a half-filled one. The
 * native functions fetch the CmdList through Heap.Get and answer from it: the board types, the
 * type that goes with a detected title, the names of a board's configurations, and new native
 * copies of a configuration's commands. LoadCommands holds the list's lock while it loads.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Linq;

namespace valrarix
{
    /// <summary>
    /// The managed state behind a CNMEACmdList*: the board types of a boards.xml file, each with
    /// its detection command and its configurations of commands.
    /// </summary>
    internal sealed class CmdList : NativeData
    {
        /// <summary>
        /// One board element: its required type attribute, its title (the type when the title is
        /// missing), an optional detect command and its named configurations in file order.
        /// </summary>
        internal sealed class Board
        {
            internal string Type;
            internal string Title;
            internal DeviceCmd Detect;
            /// <summary>
            /// A list of pairs, not a dictionary, keeps the file order and allows repeated names;
            /// lookups take the first match.
            /// </summary>
            internal List<KeyValuePair<string, List<DeviceCmd>>> Configs = new List<KeyValuePair<string, List<DeviceCmd>>>();
        }

        internal string Version = string.Empty;
        internal List<Board> Boards = new List<Board>();

        /// <summary>
        /// Compares types without regard to case and returns the first matching board, or null when
        /// none matches.
        /// </summary>
        internal Board Find(string type)
        {
            return Boards.Find(b => string.Equals(b.Type, type, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Reads boards.xml; 0, or CMD_FILE_NOT_FOUND / CMD_FILE_INVALID with this list left empty.
        /// </summary>
        internal uint Load(string path)
        {
            // Both are reset before the file is even checked, so every failing return leaves an
            // empty list and an empty version.
            Version = string.Empty;
            Boards = new List<Board>();
            if (!File.Exists(path))
            {
                return ErrorTexts.CMD_FILE_NOT_FOUND;
            }
            try
            {
                XElement root = XDocument.Load(path).Root;
                // The root must be named exactly boards, with no namespace; any other root makes
                // the file invalid.
                if (root.Name != "boards")
                {
                    return ErrorTexts.CMD_FILE_INVALID;
                }
                List<Board> boards = new List<Board>();
                foreach (XElement xb in root.Elements("board"))
                {
                    Board board = new Board { Type = (string)xb.Attribute("type"), Title = (string)xb.Attribute("title") };
                    // A board without a non-blank type rejects the whole file; no single board is
                    // skipped.
                    if (string.IsNullOrWhiteSpace(board.Type))
                    {
                        return ErrorTexts.CMD_FILE_INVALID;
                    }
                    board.Title = board.Title ?? board.Type;
                    XElement xd = xb.Element("detect");
                    if (xd != null)
                    {
                        // For the detect command, the title falls back first to the board's title
                        // and then to its send text.
                        board.Detect = ReadCommand(xd, board.Title);
                        if (board.Detect == null)
                        {
                            return ErrorTexts.CMD_FILE_INVALID;
                        }
                    }
                    foreach (XElement xc in xb.Elements("config"))
                    {
                        string name = (string)xc.Attribute("name");
                        List<DeviceCmd> cmds = new List<DeviceCmd>();
                        foreach (XElement xcmd in xc.Elements("command"))
                        {
                            // Configuration commands get no fallback title from the board, so
                            // their title is the title attribute or else the send text.
                            DeviceCmd cmd = ReadCommand(xcmd, null);
                            if (cmd == null)
                            {
                                return ErrorTexts.CMD_FILE_INVALID;
                            }
                            cmds.Add(cmd);
                        }
                        // This check comes after the commands are read, but either way a blank or
                        // missing config name rejects the file.
                        if (string.IsNullOrWhiteSpace(name))
                        {
                            return ErrorTexts.CMD_FILE_INVALID;
                        }
                        board.Configs.Add(new KeyValuePair<string, List<DeviceCmd>>(name, cmds));
                    }
                    boards.Add(board);
                }
                // Reached only when every board has parsed; a missing version attribute gives an
                // empty string.
                Version = (string)root.Attribute("version") ?? string.Empty;
                Boards = boards;
                return 0;
            }
            catch (Exception ex) when (ex is XmlException || ex is IOException || ex is UnauthorizedAccessException || ex is FormatException)
            {
                // Malformed XML, a read failure, or a timeout attribute that is not an unsigned
                // number (the uint? cast throws FormatException) all end here.
                return ErrorTexts.CMD_FILE_INVALID;
            }
        }

        /// <summary>
        /// Builds one command from an element's attributes. It returns null when send is missing or
        /// empty, which Load treats as an invalid file. Empty begin, end, nak, firmware or serial
        /// attributes become null, and a missing timeout becomes 0.
        /// </summary>
        private static DeviceCmd ReadCommand(XElement x, string title)
        {
            string send = (string)x.Attribute("send");
            if (string.IsNullOrEmpty(send))
            {
                return null;
            }
            return new DeviceCmd
            {
                Title = (string)x.Attribute("title") ?? title ?? send,
                Send = send,
                ExpBegin = Optional(x, "begin"),
                ExpEnd = Optional(x, "end"),
                NotAck = Optional(x, "nak"),
                Timeout = (uint?)x.Attribute("timeout") ?? 0,
                FirmwarePattern = Optional(x, "firmware"),
                SerialPattern = Optional(x, "serial"),
            };
        }

        private static string Optional(XElement x, string name)
        {
            string value = (string)x.Attribute(name);
            return string.IsNullOrEmpty(value) ? null : value;
        }
    }

    internal unsafe partial struct CNMEACmdList
    {
        /// <summary>
        /// Pairs a new, empty CmdList with a native handle; the queries return nothing useful until
        /// LoadCommands succeeds.
        /// </summary>
        internal static CNMEACmdList* New()
        {
            return Heap.New<CNMEACmdList>(new CmdList());
        }

        internal static void Delete(CNMEACmdList* p)
        {
            Heap.Delete(p);
        }

        /// <summary>
        /// Returns FAILED for an unknown handle or a null path; otherwise it returns Load's code.
        /// </summary>
        internal static uint LoadCommands(CNMEACmdList* p, char* filePath)
        {
            CmdList list = Heap.Get<CmdList>(p);
            if (list == null || filePath == null)
            {
                return ErrorTexts.FAILED;
            }
            lock (list)
            {
                return list.Load(new string(filePath));
            }
        }

        internal static char* ConfigVersion(CNMEACmdList* p)
        {
            CmdList list = Heap.Get<CmdList>(p);
            return list == null ? null : list.Wide("version", list.Version);
        }

        internal static List<string> BoardTypes(CNMEACmdList* p)
        {
            CmdList list = Heap.Get<CmdList>(p);
            // Types come in file order; the result is null for an unknown handle and an empty list
            // before any successful load.
            return list?.Boards.ConvertAll(b => b.Type);
        }

        /// <summary>
        /// The type of the board whose title (the title of its detected board) is given.
        /// </summary>
        internal static string BoardTypeName(CNMEACmdList* p, string title)
        {
            CmdList list = Heap.Get<CmdList>(p);
            // The title comparison ignores case and the first board with that title wins; the
            // result is null for an unknown handle or title.
            return list?.Boards.Find(b => string.Equals(b.Title, title, StringComparison.OrdinalIgnoreCase))?.Type;
        }

        internal static List<string> BoardConfigurations(CNMEACmdList* p, string board)
        {
            CmdList.Board b = Heap.Get<CmdList>(p)?.Find(board);
            // Null when the handle or the board is unknown; otherwise the configuration names in
            // file order.
            return b?.Configs.ConvertAll(c => c.Key);
        }

        /// <summary>
        /// New copies of the commands of a board's configuration, each owned by the caller; null
        /// for an unknown board or configuration.
        /// </summary>
        internal static IntPtr[] BoardConfigCommands(CNMEACmdList* p, string board, string config)
        {
            CmdList.Board b = Heap.Get<CmdList>(p)?.Find(board);
            if (b == null)
            {
                return null;
            }
            // When no name matches, Find on a list of pairs returns a default pair whose Value is
            // null, so an unknown configuration gives null instead of throwing. A configuration
            // with three commands gives an array of three new CDeviceCommand pointers, each made
            // from c.Copy().
            List<DeviceCmd> cmds = b.Configs.Find(c => string.Equals(c.Key, config, StringComparison.OrdinalIgnoreCase)).Value;
            return cmds?.ConvertAll(c => (IntPtr)CDeviceCommand.New(c.Copy())).ToArray();
        }
    }
}
