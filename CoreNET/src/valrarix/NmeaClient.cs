/*
 * Receives server events over TCP and raises them as events on the owning IpcNMEAClient. Start
 * connects, waits for the "0;0;" greeting and hands the reader to a background thread. Run passes
 * each line to Dispatch, which drops lines whose sub bits are not set in the group's mask and
 * routes the rest to a parser for that group, which builds the wrapper objects. Stop and Dispose
 * close the socket and join the thread, and Dispose also frees the reference systems created for
 * RTCM events.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using CoreNET;

namespace valrarix
{
    /// <summary>
    /// The client behind CIpcNMEAClient*: it reads the server's event lines "group;sub;payload", keeps
    /// its own notification masks and raises the subscribed events on the IpcNMEAClient it belongs to.
    /// </summary>
    internal sealed class NmeaClient : NativeData, IDisposable
    {
        /// <summary>
        /// The reference is weak, so this client does not keep its owner alive; once the owner is
        /// collected, every line is dropped.
        /// </summary>
        private readonly WeakReference<IpcNMEAClient> m_Owner;
        /// <summary>
        /// There is one bit mask per group, indexed by the group number. All masks start at zero,
        /// so no event is raised until SetNotifications sets bits.
        /// </summary>
        private readonly uint[] m_Masks = new uint[Enum.GetValues(typeof(EIpcGroups)).Length];
        private TcpClient m_Tcp;
        private Thread m_Thread;
        private readonly List<IntPtr> m_RtcmSystems = new List<IntPtr>();

        internal NmeaClient(IpcNMEAClient owner)
        {
            m_Owner = new WeakReference<IpcNMEAClient>(owner);
        }

        /// <summary>Connects to the server; returns once the server has registered this client.</summary>
        internal bool Start(string host, ushort port)
        {
            // A second Start first closes the running connection and its thread.
            Stop();
            TcpClient tcp = new TcpClient();
            try
            {
                // Gives up after 2 s. A failed connection comes out of Wait as an
                // AggregateException.
                if (!tcp.ConnectAsync(host, port).Wait(2000))
                {
                    tcp.Dispose();
                    return false;
                }
                // The greeting must arrive within 2 s, or ReadLine throws IOException, which is
                // caught below. Afterwards a timeout of 0 lets reads wait without limit.
                tcp.ReceiveTimeout = 2000;
                StreamReader reader = new StreamReader(tcp.GetStream(), new UTF8Encoding(false));
                if (reader.ReadLine() != "0;0;")
                {
                    tcp.Dispose();
                    return false;
                }
                tcp.ReceiveTimeout = 0;
                m_Tcp = tcp;
                // The thread gets this reader and not a new one, because it may already hold bytes
                // that came after the greeting.
                m_Thread = new Thread(() => Run(reader)) { IsBackground = true, Name = "NmeaClient" };
                m_Thread.Start();
                return true;
            }
            catch (Exception e) when (e is AggregateException || e is IOException || e is SocketException)
            {
                tcp.Dispose();
                return false;
            }
        }

        internal void Stop()
        {
            TcpClient tcp = m_Tcp;
            // The field is cleared before the socket is disposed, so a second Stop does nothing.
            m_Tcp = null;
            if (tcp != null)
            {
                // Disposing the socket makes the blocked ReadLine on the reader thread throw, and
                // that ends Run.
                tcp.Dispose();
                // The join is skipped on the reader thread itself, for example when an event
                // handler calls Stop, because a thread that joins itself never returns.
                if (Thread.CurrentThread != m_Thread)
                {
                    m_Thread.Join();
                }
            }
        }

        internal bool SetNotifications(uint group, uint sub)
        {
            if (group >= m_Masks.Length)
            {
                return false;
            }
            lock (m_Masks)
            {
                // The bits are ORed in: mask 0x1 with sub 0x4 becomes 0x5, and ClearNotifications
                // with 0x1 then leaves 0x4.
                m_Masks[group] |= sub;
            }
            return true;
        }

        internal bool ClearNotifications(uint group, uint sub)
        {
            if (group >= m_Masks.Length)
            {
                return false;
            }
            lock (m_Masks)
            {
                m_Masks[group] &= ~sub;
            }
            return true;
        }

        private void Run(StreamReader reader)
        {
            try
            {
                string line;
                // Null means the server closed the connection.
                while ((line = reader.ReadLine()) != null)
                {
                    Dispatch(line);
                }
            }
            catch (Exception e) when (e is IOException || e is ObjectDisposedException)
            {
                // the connection was closed
            }
        }

        private void Dispatch(string line)
        {
            // The split makes at most three parts, so the payload keeps its own semicolons. For
            // example, "3;4;a;b" gives group 3, sub 4 and payload "a;b".
            string[] parts = line.Split(new[] { ';' }, 3);
            // sub is tested as a bit mask, so a line passes when it shares at least one bit with
            // the group's mask.
            if (parts.Length < 3 || !uint.TryParse(parts[0], out uint group) || !uint.TryParse(parts[1], out uint sub)
                || group >= m_Masks.Length || (m_Masks[group] & sub) == 0
                || !m_Owner.TryGetTarget(out IpcNMEAClient client))
            {
                return;
            }
            string payload = parts[2];
            // Groups that have no case here are dropped.
            switch ((EIpcGroups)group)
            {
                case EIpcGroups.STATUS: DispatchStatus(client, sub, payload); break;
                case EIpcGroups.RAW: DispatchRaw(client, sub, payload); break;
                case EIpcGroups.NMEA: DispatchNmea(client, sub, payload); break;
                case EIpcGroups.RTCM: DispatchRtcm(client, sub, payload); break;
                case EIpcGroups.COMMAND: DispatchCommand(client, sub, payload); break;
            }
        }

        private unsafe void DispatchStatus(IpcNMEAClient client, uint sub, string payload)
        {
            // Payloads with two numbers look like "a,b"; payloads with a single number are parsed
            // whole.
            string[] values = payload.Split(',');
            switch (sub)
            {
                case IpcGrpSTATUS.SUB_STATUS_INPUT_OPENED: client.FireNMEAStatusOpened((EDeviceSources)uint.Parse(payload)); break;
                case IpcGrpSTATUS.SUB_STATUS_INPUT_CLOSED: client.FireNMEAStatusClosed((EDeviceSources)uint.Parse(payload)); break;
                case IpcGrpSTATUS.SUB_STATUS_DATA_MISSING: client.FireNMEADataMissing(uint.Parse(payload)); break;
                case IpcGrpSTATUS.SUB_STATUS_NMEA_MISSING: client.FireNMEAStringsMissing(uint.Parse(values[0]), uint.Parse(values[1])); break;
                case IpcGrpSTATUS.SUB_STATUS_DEV_BAUDRATES: client.FireNMEAStatusBaudrates(uint.Parse(values[0]), uint.Parse(values[1])); break;
                case IpcGrpSTATUS.SUB_STATUS_NTRIP_OPENED: client.FireRTCMInputOpened(); break;
                case IpcGrpSTATUS.SUB_STATUS_NTRIP_CLOSED: client.FireRTCMInputClosed(); break;
                case IpcGrpSTATUS.SUB_STATUS_NTRIP_FAILED: client.FireRTCMInputFailed(payload); break;
                case IpcGrpSTATUS.SUB_STATUS_RTCM_REFSYS:
                    // the client owns the systems it hands out until it is disposed
                    CRefSystem* system = CRefSystem.Create(RefSys.FromLine(payload));
                    // The list is locked because Dispose frees it, possibly from another thread.
                    lock (m_RtcmSystems) m_RtcmSystems.Add((IntPtr)system);
                    client.FireRTCMRefSystemChanged(new RefSystem(system));
                    break;
            }
        }

        private static void DispatchRaw(IpcNMEAClient client, uint sub, string payload)
        {
            // Formatted lines are "device,flag,text", with flag "1" meaning true; the limit of
            // three parts keeps any commas in the text. Other subs carry "device,base64 bytes".
            string[] values = payload.Split(new[] { ',' }, 3);
            EDeviceSources device = (EDeviceSources)uint.Parse(values[0]);
            if (sub == IpcGrpRAW.SUB_RAW_FORMATTED)
            {
                client.FireRawLineReceived(device, values[2], values[1] == "1");
            }
            else if (sub == IpcGrpRAW.SUB_RAW_SEND_ECHO)
            {
                client.FireDevCmdForwardData(device, Convert.FromBase64String(values[1]));
            }
            else
            {
                client.FireRawDataReceived(device, Convert.FromBase64String(values[1]));
            }
        }

        private static unsafe void DispatchNmea(IpcNMEAClient client, uint sub, string payload)
        {
            if (sub == IpcGrpNMEA.SUB_NMEA_GSV_CYCLE)
            {
                // the cycle's sentences, then the PRNs in use: "$..GSV,...|$..GSV,...|3,7,12"
                string[] parts = payload.Split('|');
                ushort[] used = parts[parts.Length - 1].Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(ushort.Parse).ToArray();
                // Every part except the last is a sentence. A payload that holds only the PRN list
                // gives no sentences, and CreateCycle returns null in that case.
                client.FireGSVComplete(new GSVString(CGSVString.CreateCycle(parts.Take(parts.Length - 1).ToArray(), used)));
                return;
            }
            // The sub, not the sentence text, chooses the wrapper type for the pointer. A sub
            // without a case gets the plain NMEAString wrapper.
            CNMEAString* p = CNMEAString.Create(payload);
            switch (sub)
            {
                case IpcGrpNMEA.SUB_NMEA_GGA: client.FireNMEAReceived(new GGAString((CGGAString*)p)); break;
                case IpcGrpNMEA.SUB_NMEA_GSA: client.FireNMEAReceived(new GSAString((CGSAString*)p)); break;
                case IpcGrpNMEA.SUB_NMEA_GST: client.FireNMEAReceived(new GSTString((CGSTString*)p)); break;
                case IpcGrpNMEA.SUB_NMEA_GSV: client.FireNMEAReceived(new GSVString((CGSVString*)p)); break;
                case IpcGrpNMEA.SUB_NMEA_RMC: client.FireNMEAReceived(new RMCString((CRMCString*)p)); break;
                case IpcGrpNMEA.SUB_NMEA_HDT: client.FireNMEAReceived(new HDTString((CHDTString*)p)); break;
                case IpcGrpNMEA.SUB_NMEA_NOV: client.FireNMEAReceived(new NOVString((CNOVString*)p)); break;
                case IpcGrpNMEA.SUB_NMEA_PTL: client.FireNMEAReceived(new PTLString((CPTLString*)p)); break;
                default: client.FireNMEAReceived(new NMEAString(p)); break;
            }
        }

        private static void DispatchRtcm(IpcNMEAClient client, uint sub, string payload)
        {
            // Other subs in this group are ignored.
            if (sub == IpcGrpRTCM.SUB_RTCM_RAW_DATA)
            {
                client.FireRTCMRawDataReceived(Convert.FromBase64String(payload));
            }
            else if (sub == IpcGrpRTCM.SUB_RTCM_MSG_LIST)
            {
                string[] values = payload.Split(',');
                // The first value is passed as a byte and the rest as message numbers. For
                // example, "5,1004,1012" gives 5 and {1004, 1012}.
                client.FireRTCMDataMsgsParsed(byte.Parse(values[0]), values.Skip(1).Select(ushort.Parse).ToArray());
            }
        }

        private static unsafe void DispatchCommand(IpcNMEAClient client, uint sub, string payload)
        {
            switch (sub)
            {
                case IpcGrpCommand.SUB_CMD_SENT:
                    // The payload is "number,command", split only once so the command payload
                    // keeps its commas. The number is passed as the second argument.
                    string[] parts = payload.Split(new[] { ',' }, 2);
                    client.FireDevCommandSent(new DeviceCommand(CDeviceCommand.FromPayload(parts[1])), uint.Parse(parts[0]));
                    break;
                case IpcGrpCommand.SUB_CMD_ACK: client.FireDevCommandGotAck(new DeviceCommand(CDeviceCommand.FromPayload(payload))); break;
                case IpcGrpCommand.SUB_CMD_NAK: client.FireDevCommandGotNak(new DeviceCommand(CDeviceCommand.FromPayload(payload))); break;
                case IpcGrpCommand.SUB_CMD_BOARD_DETECTED: client.FireDevBoardDetected(new DeviceCommand(CDeviceCommand.FromPayload(payload))); break;
            }
        }

        public unsafe void Dispose()
        {
            // Stop runs first, so once it has joined the reader thread no new system can be added
            // while the list is being freed.
            Stop();
            lock (m_RtcmSystems)
            {
                // RefSystem objects handed to event handlers point to these systems and must not
                // be used after this.
                m_RtcmSystems.ForEach(p => Heap.Delete((void*)p));
                m_RtcmSystems.Clear();
            }
        }
    }
}
