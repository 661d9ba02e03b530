/*
 * Hosts the game server stand-in on a free port for one test, with a players file of its own
 * unless the test names one.
 */
using System;
using System.IO;
using GameServerStandIn;

namespace Tests.Support
{
    public static class TestServer
    {
        public static GameServer Start(Action<ServerSettings> configure = null)
        {
            var settings = new ServerSettings();
            settings.Port = 0;
            settings.DataFile = ServerSettings.DefaultDataFile;
            settings.PlayersFile = NewPlayersFile();
            if (configure != null)
            {
                configure(settings);
            }
            return GameServer.Start(settings);
        }

        /// <summary>
        /// A players file not made yet, for servers that are to share their players.
        /// </summary>
        public static string NewPlayersFile()
        {
            return Path.Combine(Path.GetTempPath(), "freekick-players-" + Guid.NewGuid().ToString("N") + ".json");
        }
    }
}
