/*
 * Stand-in for the game server as a program: reads the settings (see ServerSettings), starts the
 * HTTP server and, when asked, the socket stand-in, prints where they listen and runs until
 * Ctrl+C.
 */
using System;
using System.Threading;

namespace GameServerStandIn
{
    public class Program
    {
        public static void Main(string[] args)
        {
            ServerSettings settings = ServerSettings.FromEnvironmentAndArguments(args);
            ManualResetEvent stopped = new ManualResetEvent(false);
            Console.CancelKeyPress += (sender, eventArgs) =>
            {
                eventArgs.Cancel = true;
                stopped.Set();
            };

            using (GameServer server = GameServer.Start(settings))
            {
                Console.WriteLine("[GameServer] listening on " + server.Url + " with " + settings.DataFile);
                if (server.SocketPort >= 0)
                {
                    Console.WriteLine("[GameServer] socket on 127.0.0.1:" + server.SocketPort);
                }
                stopped.WaitOne();
            }
        }
    }
}
