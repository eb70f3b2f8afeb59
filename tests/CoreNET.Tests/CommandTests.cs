/*
 * Tests command handling at three levels: DeviceCmdList turning a boards XML file into board
 * types, configurations and commands; DeviceCommand filling the input fields of its send text; and
 * IpcNMEAServer detecting a board and sending commands to a loopback receiver whose replies come
 * from SimAnswer. The server tests start a server, connect an IPC client subscribed to the COMMAND
 * group, and then wait on the events that come back through that client. Each wait is a
 * ManualResetEventSlim with a time limit, so a missing event fails the test instead of hanging it.
 * Objects the tests create are handed to Own.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using CoreNET;
using Xunit;
using static CoreNET.Tests.TestSupport;

namespace CoreNET.Tests
{
    public class CommandTests : LoopbackTest
    {
        /// <summary>
        /// The shipped file gives SIM-RX1 this title. The first test looks it up in upper case, so
        /// GetBoardTypeName does not depend on the case of the title.
        /// </summary>
        private const string BOARD_TITLE = "Stand-in receiver SIM-RX1";

        /// <summary>
        /// Resolved through RepoFile, so the tests read the boards.xml that lies in the repository
        /// under EVVOZO.Commander/data.
        /// </summary>
        private static string ShippedBoards() => RepoFile("EVVOZO.Commander", "data", "boards.xml");

        #region boards.xml
        [Fact]
        public void LoadCommands_ShippedFile_ListsTypesConfigurationsAndCommands()
        {
            DeviceCmdList list = Own(new DeviceCmdList());

            // LoadCommands returns 0 when the file loads. Otherwise it returns an error code, as
            // the broken-file and missing-file tests show.
            Assert.Equal(0u, list.LoadCommands(ShippedBoards()));
            Assert.Equal("1.0", list.ConfigVersion);
            Assert.Equal(new[] { "SIM-RX1" }, list.AllBoardTypes);
            Assert.Equal("SIM-RX1", list.GetBoardTypeName(BOARD_TITLE.ToUpperInvariant()));
            // "sim-rx1" in lower case still finds the configurations of board type SIM-RX1, so the
            // type lookup ignores case too.
            Assert.Equal(new[] { "Standard output 1 Hz", "Baud rate", "Base station position" }, list.GetBoardConfigurations("sim-rx1"));

            List<DeviceCommand> cmds = list.GetBoardConfigCommands("SIM-RX1", "Baud rate");
            // Every command taken from the list is passed to Own, as in the other tests.
            cmds.ForEach(c => Own(c));
            Assert.Equal(new[] { "Set baud rate", "Save settings" }, cmds.ConvertAll(c => c.CmdTitle));
            Assert.True(cmds[0].IsValid);
            // "Set baud rate" still holds at least one input field. As
            // ExtractAndReplaceFields_ProduceSendText shows, NeedUserInput stays true until every
            // field is replaced. "Save settings" has no field, so its send text is already final.
            Assert.True(cmds[0].NeedUserInput);
            Assert.False(cmds[1].NeedUserInput);
            Assert.Equal("$PSIMC,SAVE", cmds[1].CmdSendData);
        }

        [Fact]
        public void LoadCommands_UnknownBoardOrConfigurationOrTitle_GivesNull()
        {
            DeviceCmdList list = Own(new DeviceCmdList());
            list.LoadCommands(ShippedBoards());

            // Every lookup that misses returns null, not an empty list and not an exception.
            Assert.Null(list.GetBoardTypeName("Some other receiver"));
            Assert.Null(list.GetBoardConfigurations("NO-SUCH-BOARD"));
            Assert.Null(list.GetBoardConfigCommands("NO-SUCH-BOARD", "Baud rate"));
            Assert.Null(list.GetBoardConfigCommands("SIM-RX1", "No such config"));
        }

        /// <summary>
        /// Each row breaks the file in one way: unclosed XML, a wrong root element, a board without
        /// type, a command without send, a config without name, and a detect timeout that is not a
        /// number. All six give the same code.
        /// </summary>
        [Theory]
        [InlineData("<boards><board type=\"A\">", 0xC1020002u)]
        [InlineData("<devices version=\"1\"/>", 0xC1020002u)]
        [InlineData("<boards><board title=\"no type\"/></boards>", 0xC1020002u)]
        [InlineData("<boards><board type=\"A\"><config name=\"c\"><command title=\"no send\"/></config></board></boards>", 0xC1020002u)]
        [InlineData("<boards><board type=\"A\"><config><command send=\"X\"/></config></board></boards>", 0xC1020002u)]
        [InlineData("<boards><board type=\"A\"><detect send=\"X\" timeout=\"soon\"/></board></boards>", 0xC1020002u)]
        public void LoadCommands_BrokenFile_GivesErrorCodeAndEmptyList(string content, uint expected)
        {
            DeviceCmdList list = Own(new DeviceCmdList());
            // A good file is loaded first, so the asserts below show that a failed load also
            // clears what was loaded before. No board types remain and the version is empty.
            Assert.Equal(0u, list.LoadCommands(ShippedBoards()));

            Assert.Equal(expected, list.LoadCommands(TempFile(content)));
            Assert.Empty(list.AllBoardTypes);
            Assert.Equal(string.Empty, list.ConfigVersion);
        }

        [Fact]
        public void LoadCommands_MissingFile_GivesNotFound()
        {
            DeviceCmdList list = Own(new DeviceCmdList());

            // The file sits in a folder named by a fresh GUID, so the path cannot exist. It gives
            // a different code from a broken file, and GetErrorText puts the given file name into
            // its message.
            uint error = list.LoadCommands(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), "boards.xml"));

            Assert.Equal(0xC1020001u, error);
            Assert.Contains("boards.xml", ErrorMsg.GetErrorText(error, "boards.xml"));
        }
        #endregion

        #region Input fields
        [Fact]
        public void ExtractAndReplaceFields_ProduceSendText()
        {
            DeviceCmdList list = Own(new DeviceCmdList());
            // Fields are written in braces. A field may hold a name followed by choices separated
            // by "|", with the spaces around them trimmed: "{ Mode | fix|float }" gives name Mode
            // with values fix and float, while "{Latitude}" gives no values.
            list.LoadCommands(TempFile("<boards><board type=\"A\"><config name=\"c\">" +
                "<command send=\"$PSIMC,BASE,{Latitude},{ Mode | fix|float },{Height}\"/></config></board></boards>", ".xml"));
            DeviceCommand cmd = Own(list.GetBoardConfigCommands("A", "c")[0]);

            var fields = new List<string>();
            // ExtractNextFields goes through the fields in the order they appear in the send text
            // and returns false after the last one.
            while (cmd.ExtractNextFields(out string name, out List<string> values))
            {
                fields.Add(name + "=" + string.Join("/", values));
            }
            Assert.Equal(new[] { "Latitude=", "Mode=fix/float", "Height=" }, fields);

            // Extracting did not use up the fields: ReplaceNextFields starts again at the first
            // open field. After three replacements no field is left, so NeedUserInput turns false
            // and extraction finds nothing.
            cmd.ReplaceNextFields("47.1");
            Assert.True(cmd.NeedUserInput);
            cmd.ReplaceNextFields("fix");
            cmd.ReplaceNextFields("512.3");

            Assert.Equal("$PSIMC,BASE,47.1,fix,512.3", cmd.CmdSendData);
            Assert.False(cmd.NeedUserInput);
            Assert.False(cmd.ExtractNextFields(out _, out _));
        }
        #endregion

        #region Server: detection and commands
        /// <summary>
        /// The replies the loopback receiver gives in these tests. CFG answers with several lines
        /// between a BEGIN line and an END line. SLOW gets no reply at all, so the command can only
        /// end by timeout or by KillCommand. Any other line gets a NAK that names its second field.
        /// </summary>
        private static string SimAnswer(string line)
        {
            if (line == "$PSIMQ,VER")
            {
                return "$PSIMR,VER,SIM-RX1,FW=1.4.2,SN=SR0001234";
            }
            if (line.StartsWith("$PSIMC,SAVE"))
            {
                return "$PSIMR,ACK,SAVE";
            }
            if (line.StartsWith("$PSIMQ,CFG"))
            {
                return "$PSIMR,CFG,BEGIN\r\nOUT=GGA\r\n$PSIMR,CFG,END";
            }
            return line.StartsWith("$PSIMQ,SLOW") ? null : "$PSIMR,NAK," + line.Split(',')[1];
        }

        /// <summary>
        /// Starts a server on a free port and connects a client that is subscribed to sent, ACK,
        /// NAK and board-detected notifications. Board detection is loaded, when boardsPath is
        /// given, before any receiver is connected, and the subscriptions are set before any input
        /// exists or any command is sent.
        /// </summary>
        private IpcNMEAServer StartServer(string boardsPath, LoopbackReceiver receiver, out IpcNMEAClient client)
        {
            IpcNMEAServer server = StartServer(out ushort port);
            client = Client(port);
            client.SetNotificiations(EIpcGroups.COMMAND, IpcGrpCommand.SUB_CMD_SENT | IpcGrpCommand.SUB_CMD_ACK |
                IpcGrpCommand.SUB_CMD_NAK | IpcGrpCommand.SUB_CMD_BOARD_DETECTED);
            if (boardsPath != null)
            {
                Assert.True(server.DetectBoardOnConnect(boardsPath));
            }
            if (receiver != null)
            {
                ConnectInput(server, receiver);
            }
            return server;
        }

        [Fact]
        public void DetectBoardOnConnect_FillsDetectedBoardFromReply()
        {
            // Two boards come before SIM-RX1. OTHER sends a MODEL query, which SimAnswer answers
            // with a NAK, and NODETECT has no detect element. The expected result is SIM-RX1,
            // whose reply begins with $PSIMR,VER. The firmware and serial attributes are regular
            // expressions whose first group is taken: FW=([^,*]+) applied to the reply gives
            // 1.4.2.
            string boards = TempFile("<boards version=\"2\">" +
                "<board type=\"OTHER\"><detect send=\"$PSIMQ,MODEL\" begin=\"$PSIMR,MODEL\" nak=\"$PSIMR,NAK\"/></board>" +
                "<board type=\"NODETECT\"/>" +
                "<board type=\"SIM-RX1\" title=\"" + BOARD_TITLE + "\"><detect send=\"$PSIMQ,VER\" begin=\"$PSIMR,VER\" " +
                "nak=\"$PSIMR,NAK\" firmware=\"FW=([^,*]+)\" serial=\"SN=([^,*]+)\"/></board></boards>", ".xml");
            LoopbackReceiver receiver = Own(new LoopbackReceiver(SimAnswer));
            receiver.Lines = new[] { "$GPGGA,120000.00,4807.038,N,01131.000,E,1,08,0.9,545.4,M,46.9,M,,*47" };
            DeviceCommand detectedEvent = null;
            ManualResetEventSlim detected = new ManualResetEventSlim();

            // Boards are given but no receiver, so detection is armed before any input exists.
            // DetectedBoard stays null until ConnectInput.
            IpcNMEAServer server = StartServer(boards, null, out IpcNMEAClient client);
            client.OnDevBoardDetected += cmd => { detectedEvent = cmd; detected.Set(); };
            Assert.Null(server.DetectedBoard);
            ConnectInput(server, receiver);

            Assert.True(detected.Wait(5000));
            DeviceCommand board = Own(server.DetectedBoard);
            Assert.Equal(BOARD_TITLE, board.CmdTitle);
            Assert.Equal("$PSIMR,VER,SIM-RX1,FW=1.4.2,SN=SR0001234", board.ReceivedData);
            Assert.Equal("1.4.2", board.Firmware);
            Assert.Equal("SR0001234", board.SerialNo);
            // The detected board is reported as a DeviceCommand. Its title comes from the board's
            // title attribute and it carries the detection command id.
            Assert.Equal(DeviceCommand.CMDID_DETECT_BOARD, board.CmdIdent);
            Assert.Equal("SR0001234", detectedEvent.SerialNo);

            // Stopping the reader drops the detected board.
            server.StopReader();
            Assert.Null(server.DetectedBoard);
        }

        /// <summary>
        /// Columns are: send text, end line, expected event, and expected ReceivedData. The CFG
        /// row's ACK carries every line from the begin line to the end line, joined by CRLF. The
        /// FOO reply starts with the NAK prefix, so it ends as a NAK. SLOW gets no reply within the
        /// 300 ms ReceiveTimeout, so it ends as a NAK with empty data.
        /// </summary>
        [Theory]
        [InlineData("$PSIMC,SAVE", null, "ACK", "$PSIMR,ACK,SAVE")]
        [InlineData("$PSIMQ,CFG", "$PSIMR,CFG,END", "ACK", "$PSIMR,CFG,BEGIN\r\nOUT=GGA\r\n$PSIMR,CFG,END")]
        [InlineData("$PSIMC,FOO,1", null, "NAK", "$PSIMR,NAK,FOO")]
        [InlineData("$PSIMQ,SLOW", null, "NAK", "")]
        public void SendCommand_AckNakOrTimeout(string send, string end, string expected, string received)
        {
            LoopbackReceiver receiver = Own(new LoopbackReceiver(SimAnswer));
            IpcNMEAServer server = StartServer(null, receiver, out IpcNMEAClient client);
            DeviceCmdList list = Own(new DeviceCmdList());
            list.LoadCommands(ShippedBoards());
            // Index 1 of "Baud rate" is "Save settings", which needs no input. Create then gives
            // it new send text, the prefix of a good answer, an optional end line and the NAK
            // prefix.
            DeviceCommand cmd = Own(list.GetBoardConfigCommands("SIM-RX1", "Baud rate")[1]);
            Assert.True(cmd.Create(send, send.StartsWith("$PSIMQ,CFG") ? "$PSIMR,CFG" : "$PSIMR,ACK", end, "$PSIMR,NAK"));
            cmd.ReceiveTimeout = 300;
            // sendError starts at a value other than 0, so the later assert of 0 proves that the
            // sent event reported success.
            uint sendError = 1;
            string result = null;
            ManualResetEventSlim done = new ManualResetEventSlim();
            client.OnDevCommandSent += (c, error) => sendError = error;
            client.OnDevCommandGotAck += c => { result = "ACK|" + c.ReceivedData; done.Set(); };
            client.OnDevCommandGotNak += c => { result = "NAK|" + c.ReceivedData; done.Set(); };

            Assert.True(server.SendCommand(cmd));

            Assert.True(done.Wait(5000));
            Assert.Equal(0u, sendError);
            Assert.Equal(expected + "|" + received, result);
        }

        /// <summary>
        /// No input is connected. SendCommand still returns true, and the failure arrives through
        /// OnDevCommandSent with an error code; neither ACK nor NAK follows.
        /// </summary>
        [Fact]
        public void SendCommand_WithoutInput_ReportsSendError()
        {
            IpcNMEAServer server = StartServer(null, null, out IpcNMEAClient client);
            DeviceCmdList list = Own(new DeviceCmdList());
            list.LoadCommands(ShippedBoards());
            DeviceCommand cmd = Own(list.GetBoardConfigCommands("SIM-RX1", "Baud rate")[1]);
            uint sendError = 0;
            bool answered = false;
            ManualResetEventSlim sent = new ManualResetEventSlim();
            client.OnDevCommandSent += (c, error) => { sendError = error; sent.Set(); };
            client.OnDevCommandGotAck += c => answered = true;
            client.OnDevCommandGotNak += c => answered = true;

            Assert.True(server.SendCommand(cmd));

            Assert.True(sent.Wait(5000));
            Assert.Equal(0xC1020005u, sendError);
            // Gives a late ACK or NAK event time to arrive before checking that none came.
            Thread.Sleep(100);
            Assert.False(answered);
        }

        [Fact]
        public void KillCommand_EndsTheRunningCommandAsNak()
        {
            LoopbackReceiver receiver = Own(new LoopbackReceiver(SimAnswer));
            IpcNMEAServer server = StartServer(null, receiver, out IpcNMEAClient client);
            DeviceCmdList list = Own(new DeviceCmdList());
            list.LoadCommands(ShippedBoards());
            DeviceCommand cmd = Own(list.GetBoardConfigCommands("SIM-RX1", "Baud rate")[1]);
            // Only send text and answer prefix are given. SLOW is never answered and the timeout
            // is 60 s, so within the 2 s wait only KillCommand can end the command, and it ends as
            // a NAK.
            cmd.Create("$PSIMQ,SLOW", "$PSIMR,SLOW");
            cmd.ReceiveTimeout = 60000;
            ManualResetEventSlim sent = new ManualResetEventSlim();
            ManualResetEventSlim nak = new ManualResetEventSlim();
            client.OnDevCommandSent += (c, error) => sent.Set();
            client.OnDevCommandGotNak += c => nak.Set();

            server.SendCommand(cmd);
            // Waiting for the sent event makes sure the command is running before it is killed.
            Assert.True(sent.Wait(5000));
            server.KillCommand();

            Assert.True(nak.Wait(2000));
        }
        #endregion
    }
}
