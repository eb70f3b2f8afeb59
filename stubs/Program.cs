using System;

namespace Stubs
{
    /// <summary>
    /// Stand-ins for the outside parties CoreNET talks to, each on a loopback port; the top of each
    /// file says what it stands in for. Run without arguments for the usage.
    /// </summary>
    public static class Program
    {
        private const string Usage = "usage: Stubs receiver <port> <nmea-log> [lines-per-second]\n"
            + "       Stubs ntrip <port> [user] [password] [rtcm-file]\n"
            + "       Stubs epsg <port> [data-file]\n"
            + "       Stubs licence <port>";

        public static int Main(string[] args)
        {
            switch (args.Length > 0 ? args[0] : string.Empty)
            {
                case "receiver": return Receiver.Run(args);
                case "licence": return LicenceServer.Run(args);
                case "epsg": return EpsgService.Run(args);
                case "ntrip": return NtripCasterStub.Run(args);
                default:
                    Console.Error.WriteLine(Usage);
                    return 2;
            }
        }
    }
}
