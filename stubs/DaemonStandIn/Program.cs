// Stands in for the chat daemon "Calabash.Business.Daemon": the program. Listens on the port of DANMU_DAEMON
// (default 47800) and feeds the lines of the file named on the command line, else of standard input, each
// once a client has a room open (line format: Daemon.cs). Serves until it is stopped.
using System;
using System.IO;
using System.Threading;
using Calabash.Transport.Client;

namespace DaemonStandIn
{
    static class Program
    {
        static void Main(string[] args)
        {
            string host;
            int port;
            Wire.Address(out host, out port);
            Daemon daemon = new Daemon();
            daemon.Start(port);
            Console.Error.WriteLine("daemon stand-in listening on 127.0.0.1:" + daemon.Port);
            TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
            string line;
            while ((line = input.ReadLine()) != null)
            {
                daemon.WaitRoomOpen();
                try
                {
                    daemon.Feed(line);
                }
                catch (Exception ex)
                {
                    Console.Error.WriteLine("bad line: " + line + " (" + ex.Message + ")");
                }
            }
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
