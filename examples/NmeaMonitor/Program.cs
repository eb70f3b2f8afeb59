// The library's example: a reader server on a loopback port, a client joined to it, and an input
// (a log file, or a receiver on TCP). Prints each GGA's position and quality and each RMC's speed.
//   dotnet run --project examples/NmeaMonitor -- stubs/data/sample.nmea
//   dotnet run --project examples/NmeaMonitor -- 127.0.0.1 5017
using System;
using System.Threading;
using CoreNET;

const ushort ServerPort = 3910;

using IpcNMEAServer server = new IpcNMEAServer();
using IpcNMEAClient client = new IpcNMEAClient();
if (!server.StartServer(ServerPort) || !client.StartClient("localhost", ServerPort))
{
    Console.Error.WriteLine("cannot start the server on port {0}", ServerPort);
    return 1;
}

ManualResetEventSlim closed = new ManualResetEventSlim();
client.OnGGAReceivedEvent += gga =>
{
    CoordWGS84 pos = gga.Position;
    Console.WriteLine("GGA {0:F7} {1:F7} {2:F3} m  {3}", pos.Latitude, pos.Longitude, pos.Height, gga.GPSQuality);
};
client.OnRMCReceivedEvent += rmc => Console.WriteLine("RMC {0:F2} km/h", rmc.SpeedKmh);
client.OnNMEAStatusClosed += dev => closed.Set();
client.SetNotificiations(EIpcGroups.NMEA, IpcGrpNMEA.SUB_NMEA_GGA | IpcGrpNMEA.SUB_NMEA_RMC);
client.SetNotificiations(EIpcGroups.STATUS, IpcGrpSTATUS.SUB_STATUS_INPUT_CLOSED);

bool started;
if (args.Length == 2)
{
    TcpIpMode receiver = new TcpIpMode { IpAddress = args[0], PortNr = ushort.Parse(args[1]) };
    started = server.StartTcpIpReader(receiver);
}
else if (args.Length == 1)
{
    started = server.StartFileReader(args[0], false, 20);
}
else
{
    Console.Error.WriteLine("usage: NmeaMonitor <nmea-log> | NmeaMonitor <host> <port>");
    return 2;
}
if (!started)
{
    Console.Error.WriteLine("cannot open the input");
    return 1;
}

closed.Wait();
client.StopClient();
server.StopServer();
return 0;
