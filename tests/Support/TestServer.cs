/*
 * Hosts the game server stand-in on a free port for one test.
 */
using System;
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
            if (configure != null)
            {
                configure(settings);
            }
            return GameServer.Start(settings);
        }
    }
}
