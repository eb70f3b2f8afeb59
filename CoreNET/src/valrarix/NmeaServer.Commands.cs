using System;
using System.Text;
using System.Threading;
using CoreNET;

namespace valrarix
{
    /// <summary>
    /// The command part of the reader server: sends one receiver command at a time to the open
    /// input, matches the reply lines, and detects the board when an input opens.
    /// </summary>
    internal sealed partial class NmeaServer
    {
        private const int CMD_WAITING = 0;
        private const int CMD_ACK = 1;
        private const int CMD_NAK = 2;
        private const int CMD_TIMEOUT = 3;

        private readonly object m_CmdRun = new object();
        private readonly object m_CmdLock = new object();
        private bool m_CmdHooked;
        private DeviceCmd m_PendingCmd;
        private StringBuilder m_PendingReply;
        private int m_PendingResult;
        private CmdList m_Boards;
        private DeviceCmd m_DetectedBoard;
        private int m_DetectRun;

        private void HookCommands()
        {
            lock (m_CmdLock)
            {
                if (m_CmdHooked)
                {
                    return;
                }
                m_CmdHooked = true;
            }
            LineReceived += OnCommandLine;
            InputOpened += OnInputOpenedDetect;
            InputClosed += OnInputClosedDetect;
        }

        /// <summary>
        /// Loads the board definitions used to detect the board whenever an input opens; a null
        /// path turns detection off.
        /// </summary>
        internal bool DetectBoardOnConnect(string boardsPath)
        {
            HookCommands();
            if (boardsPath == null)
            {
                m_Boards = null;
                return false;
            }
            CmdList boards = new CmdList();
            bool ok = boards.Load(boardsPath) == 0;
            m_Boards = ok ? boards : null;
            return ok;
        }

        /// <summary>
        /// A copy of the detected board's command (with its reply), or null.
        /// </summary>
        internal DeviceCmd DetectedBoard
        {
            get
            {
                lock (m_CmdLock)
                {
                    return m_DetectedBoard?.Copy();
                }
            }
        }

        /// <summary>
        /// Sends a copy of the command in the background; the clients get SENT, then ACK or NAK.
        /// </summary>
        internal bool SendCommand(DeviceCmd cmd)
        {
            if (cmd == null || string.IsNullOrEmpty(cmd.Send))
            {
                return false;
            }
            HookCommands();
            DeviceCmd copy = cmd.Copy();
            ThreadPool.QueueUserWorkItem(_ => RunCommand(copy, true));
            return true;
        }

        /// <summary>
        /// Ends the running command at once; it counts as not acknowledged.
        /// </summary>
        internal void KillCommand()
        {
            lock (m_CmdLock)
            {
                if (m_PendingCmd != null && m_PendingResult == CMD_WAITING)
                {
                    m_PendingResult = CMD_NAK;
                    Monitor.PulseAll(m_CmdLock);
                }
            }
        }

        /// <summary>
        /// Writes the command to the input and waits for its reply: 0 when acknowledged, else
        /// CMD_NO_INPUT, CMD_NAK or CMD_TIMEOUT. A command without an expected reply begin counts
        /// as acknowledged once it is written.
        /// </summary>
        private uint RunCommand(DeviceCmd cmd, bool notify)
        {
            lock (m_CmdRun)
            {
                cmd.Received = cmd.Firmware = cmd.SerialNo = string.Empty;
                lock (m_CmdLock)
                {
                    m_PendingCmd = cmd;
                    m_PendingReply = null;
                    m_PendingResult = cmd.ExpBegin == null ? CMD_ACK : CMD_WAITING;
                }
                string text = cmd.Send.EndsWith("\r") || cmd.Send.EndsWith("\n") ? cmd.Send : cmd.Send + "\r\n";
                uint error = WriteToInput(Encoding.ASCII.GetBytes(text)) ? 0 : ErrorTexts.CMD_NO_INPUT;
                if (notify)
                {
                    Broadcast(EIpcGroups.COMMAND, IpcGrpCommand.SUB_CMD_SENT, error + "," + CDeviceCommand.ToPayload(cmd));
                }
                int result;
                lock (m_CmdLock)
                {
                    if (error == 0)
                    {
                        DateTime end = DateTime.UtcNow.AddMilliseconds(cmd.Timeout == 0 ? CDeviceCommand.DefaultTimeout : cmd.Timeout);
                        while (m_PendingResult == CMD_WAITING)
                        {
                            TimeSpan left = end - DateTime.UtcNow;
                            if (left <= TimeSpan.Zero)
                            {
                                m_PendingResult = CMD_TIMEOUT;
                                cmd.Received = m_PendingReply?.ToString() ?? string.Empty;
                                break;
                            }
                            Monitor.Wait(m_CmdLock, left);
                        }
                    }
                    result = m_PendingResult;
                    m_PendingCmd = null;
                }
                if (error != 0)
                {
                    return error;
                }
                if (result == CMD_ACK)
                {
                    cmd.ReadBoardInfo();
                }
                if (notify)
                {
                    Broadcast(EIpcGroups.COMMAND, result == CMD_ACK ? IpcGrpCommand.SUB_CMD_ACK : IpcGrpCommand.SUB_CMD_NAK, CDeviceCommand.ToPayload(cmd));
                }
                return result == CMD_ACK ? 0 : (result == CMD_TIMEOUT ? ErrorTexts.CMD_TIMEOUT : ErrorTexts.CMD_NAK);
            }
        }

        /// <summary>
        /// A reply starts with a line that begins with the expected begin (or the not-acknowledged
        /// text) and ends with the first line that contains the expected end.
        /// </summary>
        private void OnCommandLine(string line)
        {
            lock (m_CmdLock)
            {
                DeviceCmd cmd = m_PendingCmd;
                if (cmd == null || m_PendingResult != CMD_WAITING)
                {
                    return;
                }
                if (m_PendingReply == null)
                {
                    if (cmd.NotAck != null && line.StartsWith(cmd.NotAck, StringComparison.Ordinal))
                    {
                        cmd.Received = line;
                        m_PendingResult = CMD_NAK;
                        Monitor.PulseAll(m_CmdLock);
                        return;
                    }
                    if (!line.StartsWith(cmd.ExpBegin, StringComparison.Ordinal))
                    {
                        return;
                    }
                    m_PendingReply = new StringBuilder(line);
                }
                else
                {
                    m_PendingReply.Append("\r\n").Append(line);
                }
                if (cmd.ExpEnd == null || line.IndexOf(cmd.ExpEnd, StringComparison.Ordinal) >= 0)
                {
                    cmd.Received = m_PendingReply.ToString();
                    m_PendingResult = CMD_ACK;
                    Monitor.PulseAll(m_CmdLock);
                }
            }
        }

        private void OnInputOpenedDetect(EDeviceSources dev)
        {
            CmdList boards = m_Boards;
            int run;
            lock (m_CmdLock)
            {
                run = ++m_DetectRun;
                m_DetectedBoard = null;
            }
            if (boards != null)
            {
                new Thread(() => DetectBoard(boards, run)) { IsBackground = true, Name = "Board detection" }.Start();
            }
        }

        private void OnInputClosedDetect(EDeviceSources dev)
        {
            lock (m_CmdLock)
            {
                ++m_DetectRun;
                m_DetectedBoard = null;
            }
            KillCommand();
        }

        /// <summary>
        /// Sends each board's detection command in file order; the first acknowledged one is the
        /// detected board.
        /// </summary>
        private void DetectBoard(CmdList boards, int run)
        {
            foreach (CmdList.Board board in boards.Boards)
            {
                if (board.Detect == null)
                {
                    continue;
                }
                if (run != Volatile.Read(ref m_DetectRun))
                {
                    return;
                }
                DeviceCmd cmd = board.Detect.Copy();
                cmd.Ident = DeviceCommand.CMDID_DETECT_BOARD;
                uint error = RunCommand(cmd, false);
                if (error == ErrorTexts.CMD_NO_INPUT)
                {
                    return;
                }
                if (error == 0)
                {
                    lock (m_CmdLock)
                    {
                        if (run != m_DetectRun)
                        {
                            return;
                        }
                        m_DetectedBoard = cmd;
                    }
                    Broadcast(EIpcGroups.COMMAND, IpcGrpCommand.SUB_CMD_BOARD_DETECTED, CDeviceCommand.ToPayload(cmd));
                    return;
                }
            }
        }
    }
}
