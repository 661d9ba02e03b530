/*
 * Stand-in for the game server's configuration: the ports, the data file, the players file, the
 * versions that the Version call answers and the season end. Values come from environment
 * variables, then from command-line options, which win.
 *
 *   --port N              FREEKICK_SERVER_PORT             HTTP port (0 = a free port), default 5080
 *   --socket-port N       FREEKICK_SOCKET_PORT             socket port (0 = a free port), default off
 *   --data PATH           FREEKICK_SERVER_DATA             data file, default data.json beside the program
 *   --players PATH        FREEKICK_SERVER_PLAYERS          players file, kept across restarts, default
 *                                                          ~/.freekick-server/players.json
 *   --db-version S        FREEKICK_DB_VERSION              database version, default "1"
 *   --content-version S   FREEKICK_CONTENT_VERSION         content version, default "1"
 *   --build N             FREEKICK_BUILD                   build number, default 1
 *   --critical true|false FREEKICK_CRITICAL                critical update flag, default false
 *   --end-in-seconds N    FREEKICK_SEASON_END_IN_SECONDS   the current season ends N seconds after start
 */
using System;
using System.IO;

namespace GameServerStandIn
{
    public class ServerSettings
    {
        private int _port = 5080;
        private int _socketPort = -1;
        private string _dataFile = DefaultDataFile;
        // In the user's home, beside the game's default save folder (~/.freekick) and not in it.
        private string _playersFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".freekick-server", "players.json");
        private string _dbVersion = "1";
        private string _contentVersion = "1";
        private int _build = 1;
        private bool _critical = false;
        private int _endInSeconds = -1;

        /// <summary>
        /// The data file that is copied beside the program.
        /// </summary>
        public static string DefaultDataFile
        {
            get { return Path.Combine(AppContext.BaseDirectory, "data.json"); }
        }

        public int Port
        {
            get { return _port; }
            set { _port = value; }
        }

        /// <summary>
        /// -1 leaves the socket stand-in off; 0 picks a free port.
        /// </summary>
        public int SocketPort
        {
            get { return _socketPort; }
            set { _socketPort = value; }
        }

        public string DataFile
        {
            get { return _dataFile; }
            set { _dataFile = value; }
        }

        /// <summary>
        /// Where the registered players are written when they change and read at start; until it
        /// exists, the players come from the data file.
        /// </summary>
        public string PlayersFile
        {
            get { return _playersFile; }
            set { _playersFile = value; }
        }

        public string DbVersion
        {
            get { return _dbVersion; }
            set { _dbVersion = value; }
        }

        public string ContentVersion
        {
            get { return _contentVersion; }
            set { _contentVersion = value; }
        }

        public int Build
        {
            get { return _build; }
            set { _build = value; }
        }

        public bool Critical
        {
            get { return _critical; }
            set { _critical = value; }
        }

        /// <summary>
        /// -1 keeps the end that the data file gives the current season.
        /// </summary>
        public int EndInSeconds
        {
            get { return _endInSeconds; }
            set { _endInSeconds = value; }
        }

        public static ServerSettings FromEnvironmentAndArguments(string[] args)
        {
            ServerSettings settings = new ServerSettings();
            settings.Apply("--port", Environment.GetEnvironmentVariable("FREEKICK_SERVER_PORT"));
            settings.Apply("--socket-port", Environment.GetEnvironmentVariable("FREEKICK_SOCKET_PORT"));
            settings.Apply("--data", Environment.GetEnvironmentVariable("FREEKICK_SERVER_DATA"));
            settings.Apply("--players", Environment.GetEnvironmentVariable("FREEKICK_SERVER_PLAYERS"));
            settings.Apply("--db-version", Environment.GetEnvironmentVariable("FREEKICK_DB_VERSION"));
            settings.Apply("--content-version", Environment.GetEnvironmentVariable("FREEKICK_CONTENT_VERSION"));
            settings.Apply("--build", Environment.GetEnvironmentVariable("FREEKICK_BUILD"));
            settings.Apply("--critical", Environment.GetEnvironmentVariable("FREEKICK_CRITICAL"));
            settings.Apply("--end-in-seconds", Environment.GetEnvironmentVariable("FREEKICK_SEASON_END_IN_SECONDS"));

            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                settings.Apply(args[i], args[i + 1]);
            }

            return settings;
        }

        private void Apply(string option, string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return;
            }

            switch (option)
            {
                case "--port":
                    _port = int.Parse(value);
                    break;
                case "--socket-port":
                    _socketPort = int.Parse(value);
                    break;
                case "--data":
                    _dataFile = value;
                    break;
                case "--players":
                    _playersFile = value;
                    break;
                case "--db-version":
                    _dbVersion = value;
                    break;
                case "--content-version":
                    _contentVersion = value;
                    break;
                case "--build":
                    _build = int.Parse(value);
                    break;
                case "--critical":
                    _critical = bool.Parse(value);
                    break;
                case "--end-in-seconds":
                    _endInSeconds = int.Parse(value);
                    break;
                default:
                    throw new ArgumentException("Unknown option " + option);
            }
        }
    }
}
