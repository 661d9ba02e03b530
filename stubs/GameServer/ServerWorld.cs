/*
 * Stand-in for the game server's logic and storage: players, sessions, team and player ranking
 * totals and seasons, kept in memory and seeded from the data file. Answer takes the JSON request
 * (its "call" is a CallType name) and returns the JSON reply the game parses; "error" is 0 on
 * success, 1 for a request it cannot serve, 2 for an unknown login and 21 for an unknown session.
 * When the current season's end has passed, the next request closes it (its finalists are the
 * best teams and players by total) and opens the next season. The players (login, ids, country,
 * ranking) are also written to the players file whenever they change, and read from it at start
 * once it exists, as a server's database keeps them across restarts.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GameServerStandIn
{
    public class ServerWorld
    {
        private const int ERROR_BAD_REQUEST = 1;
        private const int ERROR_UNKNOWN_LOGIN = 2;
        private const int ERROR_UNKNOWN_SESSION = 21;
        private const int FINALISTS_COUNT = 3;
        private const string DATE_FORMAT = "yyyy-MM-dd";

        private readonly object _lock = new object();
        private readonly ServerSettings _settings;
        private readonly JObject _data;
        private readonly List<PlayerAccount> _players = new List<PlayerAccount>();
        private readonly Dictionary<string, PlayerAccount> _sessions = new Dictionary<string, PlayerAccount>();
        private readonly Dictionary<int, int> _teamRankings = new Dictionary<int, int>();
        private readonly List<Season> _seasons = new List<Season>();
        private int _nextLogin;

        public ServerWorld(ServerSettings settings)
        {
            _settings = settings;
            // Dates stay strings, so they are read with one known format.
            _data = JsonConvert.DeserializeObject<JObject>(File.ReadAllText(settings.DataFile),
                new JsonSerializerSettings { DateParseHandling = DateParseHandling.None });
            _nextLogin = (int)_data["firstLogin"];

            foreach (JObject team in _data["teams"])
            {
                _teamRankings[(int)team["id"]] = (int)team["ranking"];
            }

            JToken players = File.Exists(settings.PlayersFile) ? JArray.Parse(File.ReadAllText(settings.PlayersFile)) : _data["players"];
            foreach (JObject player in players)
            {
                PlayerAccount account = new PlayerAccount((string)player["login"], (int)player["countryId"], (int)player["ranking"]);
                foreach (JProperty id in player["ids"] ?? new JObject())
                {
                    account.Ids[id.Name] = (string)id.Value;
                }
                _players.Add(account);

                // Registration goes on after the highest login given so far.
                int login;
                if (int.TryParse(account.Login, out login) && login >= _nextLogin)
                {
                    _nextLogin = login + 1;
                }
            }

            DateTime now = DateTime.Now;
            foreach (JObject season in _data["seasons"])
            {
                // A season gives either an end date or a number of days from the server's start.
                DateTime end = season["end"] != null ? ParseDate((string)season["end"]) : now.AddDays((int)season["endsInDays"]);
                _seasons.Add(new Season((int)season["seasonId"], (string)season["name"], ParseDate((string)season["start"]), end,
                    (JArray)season["teams"], (JArray)season["players"]));
            }

            if (settings.EndInSeconds >= 0)
            {
                CurrentSeason.End = now.AddSeconds(settings.EndInSeconds);
            }
        }

        /// <summary>
        /// The last season of the list is the one being played; those before it are over.
        /// </summary>
        private Season CurrentSeason
        {
            get { return _seasons[_seasons.Count - 1]; }
        }

        public string Answer(string json)
        {
            JObject request = JObject.Parse(json);
            string call = (string)request["call"];
            Console.WriteLine("[GameServer] " + call);

            lock (_lock)
            {
                CloseSeasonIfOver();

                switch (call)
                {
                    case "Version":
                        return Reply(new { db = _settings.DbVersion, cont = _settings.ContentVersion, build = _settings.Build, critical = _settings.Critical, error = 0 });
                    case "GetDictionaries":
                        return Dictionaries();
                    case "Hash":
                        return Hash((string)request["type"]);
                    case "Registration":
                        return Registration();
                    case "Authorization":
                        return Authorization((JArray)request["data"]);
                }

                PlayerAccount player;
                if (!_sessions.TryGetValue((string)request["sessionId"] ?? string.Empty, out player))
                {
                    return Error(ERROR_UNKNOWN_SESSION);
                }

                switch (call)
                {
                    case "GetSeasonEndTime":
                        return SeasonEndTime();
                    case "GetSeasonFinalData":
                        return SeasonFinalData();
                    case "GetAllSeasonInfo":
                        return AllSeasonInfo();
                    case "GetTeamRankings":
                        return Reply(new { data = _teamRankings.Select(pair => new { teamId = pair.Key, ranking = pair.Value }), error = 0 });
                    case "GetCountryRankings":
                        return CountryRankings(player.CountryId);
                    case "GetWorldRankings":
                        return WorldRankings();
                    case "AddId":
                        foreach (JObject id in (JArray)request["data"])
                        {
                            player.Ids[(string)id["type"]] = (string)id["name"];
                        }
                        SavePlayers();
                        return Reply(new { error = 0 });
                    case "ChangeCountry":
                        player.CountryId = (int)request["countryId"];
                        SavePlayers();
                        return Reply(new { error = 0 });
                    case "SetRankings":
                        return SetRankings(player, (JArray)request["data"]);
                }

                return Error(ERROR_BAD_REQUEST);
            }
        }

        /// <summary>
        /// Forgets every session, as the server does when sessions expire: a request that names
        /// one gets error 21 until the player signs in again.
        /// </summary>
        public void ForgetSessions()
        {
            lock (_lock)
            {
                _sessions.Clear();
            }
        }

        private string Dictionaries()
        {
            JArray continentsList = new JArray();
            JArray continents = new JArray();
            foreach (JObject continent in _data["continents"])
            {
                continentsList.Add(new JObject { ["id"] = continent["id"], ["name"] = continent["name"], ["description"] = continent["description"] });
                foreach (JToken countryId in continent["countries"])
                {
                    continents.Add(new JObject { ["countryId"] = countryId, ["continentId"] = continent["id"] });
                }
            }

            JArray teamsList = new JArray();
            foreach (JObject team in _data["teams"])
            {
                teamsList.Add(new JObject
                {
                    ["id"] = team["id"],
                    ["name"] = team["name"],
                    ["ranking"] = _teamRankings[(int)team["id"]],
                    ["shortName"] = team["shortName"],
                    ["difficulty"] = team["difficulty"]
                });
            }

            JArray languagesList = new JArray();
            JArray localizationsList = new JArray();
            foreach (JObject language in _data["languages"])
            {
                languagesList.Add(new JObject { ["languagesId"] = language["languagesId"], ["name"] = language["name"], ["description"] = language["description"] });
                foreach (JProperty text in ((JObject)language["texts"]).Properties())
                {
                    JToken key = _data["localizationKeys"].First(element => (string)element["key"] == text.Name);
                    localizationsList.Add(new JObject { ["languagesId"] = language["languagesId"], ["data"] = text.Value, ["keysId"] = key["keyId"] });
                }
            }

            JArray tournaments = new JArray();
            JArray tournamentsList = new JArray();
            foreach (JObject tournament in _data["tournaments"])
            {
                tournaments.Add(new JObject { ["tournamentsId"] = tournament["tournamentsId"], ["name"] = tournament["name"] });
                foreach (JToken teamId in tournament["teams"])
                {
                    tournamentsList.Add(new JObject { ["tournamentsId"] = tournament["tournamentsId"], ["teamId"] = teamId });
                }
            }

            return Reply(new
            {
                continentsList = continentsList,
                countrysList = _data["countries"],
                continents = continents,
                teamsList = teamsList,
                languagesList = languagesList,
                localizationKeyList = _data["localizationKeys"],
                localizationsList = localizationsList,
                tournaments = tournaments,
                tournamentsList = tournamentsList,
                error = 0
            });
        }

        private string Hash(string type)
        {
            if (type == "All")
            {
                return Reply(new { art = _data["hashes"]["art"], sound = _data["hashes"]["sound"], configs = _data["hashes"]["configs"], error = 0 });
            }

            return Reply(new { Data = new object[0], error = 0 });
        }

        private string Registration()
        {
            PlayerAccount player = new PlayerAccount(_nextLogin.ToString(), (int)_data["defaultCountryId"], 0);
            _nextLogin++;
            _players.Add(player);
            SavePlayers();
            return Reply(new { loginId = player.Login, sessionId = NewSession(player), countryId = player.CountryId, error = 0 });
        }

        private string Authorization(JArray data)
        {
            string type = (string)data[0]["type"];
            string name = (string)data[0]["name"];
            PlayerAccount player = _players.FirstOrDefault(element => type == "Login"
                ? element.Login == name
                : element.Ids.ContainsKey(type) && element.Ids[type] == name);

            if (player == null)
            {
                return Error(ERROR_UNKNOWN_LOGIN);
            }

            return Reply(new { sessionId = NewSession(player), error = 0 });
        }

        private string SeasonEndTime()
        {
            // Minutes are rounded up, so a season that has not ended never shows 0:00:00 left.
            TimeSpan left = CurrentSeason.End - DateTime.Now;
            int minutesLeft = left > TimeSpan.Zero ? (int)Math.Ceiling(left.TotalMinutes) : 0;
            return Reply(new
            {
                seasonId = CurrentSeason.Id,
                days = minutesLeft / (24 * 60),
                hours = minutesLeft % (24 * 60) / 60,
                minutes = minutesLeft % 60,
                error = 0
            });
        }

        private string SeasonFinalData()
        {
            var data = _seasons.Take(_seasons.Count - 1).Select(season => new { seasonId = season.Id, teams = season.Teams, players = season.Players });
            return Reply(new { data = data, error = 0 });
        }

        private string AllSeasonInfo()
        {
            var data = _seasons.Select(season => new
            {
                seasonId = season.Id,
                name = season.Name,
                start = season.Start.ToString(DATE_FORMAT, CultureInfo.InvariantCulture),
                end = season.End.ToString(DATE_FORMAT, CultureInfo.InvariantCulture)
            });
            return Reply(new { data = data, error = 0 });
        }

        private string CountryRankings(int countryId)
        {
            List<PlayerAccount> players = SortedPlayers().Where(element => element.CountryId == countryId).ToList();
            return Reply(new { data = players.Select((player, index) => new { name = player.Name, ranking = player.Ranking, position = index + 1 }), error = 0 });
        }

        private string WorldRankings()
        {
            List<PlayerAccount> players = SortedPlayers();
            return Reply(new { data = players.Select((player, index) => new { countryId = player.CountryId, position = index + 1, name = player.Name, ranking = player.Ranking }), error = 0 });
        }

        /// <summary>
        /// Adds each entry's points to the player's total and to its team's total; the reply holds
        /// the player's total and the total of the last team named.
        /// </summary>
        private string SetRankings(PlayerAccount player, JArray data)
        {
            int teamRanking = 0;
            foreach (JObject entry in data)
            {
                int teamId = (int)entry["teamId"];
                int points = (int)entry["ranking"];
                player.Ranking += points;
                int total;
                _teamRankings.TryGetValue(teamId, out total);
                teamRanking = total + points;
                _teamRankings[teamId] = teamRanking;
            }
            SavePlayers();

            return Reply(new { playerRanking = player.Ranking, teamRanking = teamRanking, error = 0 });
        }

        /// <summary>
        /// Closes the current season once its end has passed: the best teams and players by total
        /// become its finalists, and a new season of seasonLengthDays starts at its end.
        /// </summary>
        private void CloseSeasonIfOver()
        {
            Season current = CurrentSeason;
            DateTime now = DateTime.Now;
            if (now < current.End)
            {
                return;
            }

            current.Teams = new JArray(_teamRankings.OrderByDescending(pair => pair.Value).Take(FINALISTS_COUNT)
                .Select((pair, index) => new JObject { ["teamId"] = pair.Key, ["position"] = index + 1, ["ranking"] = pair.Value }));
            current.Players = new JArray(SortedPlayers().Take(FINALISTS_COUNT)
                .Select((player, index) => new JObject { ["playerName"] = player.Name, ["countryId"] = player.CountryId, ["position"] = index + 1, ["ranking"] = player.Ranking }));

            int id = current.Id + 1;
            _seasons.Add(new Season(id, "Season " + id, current.End, now.AddDays((int)_data["seasonLengthDays"]), null, null));
        }

        private void SavePlayers()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(_settings.PlayersFile)));
            File.WriteAllText(_settings.PlayersFile, JsonConvert.SerializeObject(_players.Select(player =>
                new { login = player.Login, ids = player.Ids, countryId = player.CountryId, ranking = player.Ranking }), Formatting.Indented));
        }

        private List<PlayerAccount> SortedPlayers()
        {
            return _players.OrderByDescending(element => element.Ranking).ToList();
        }

        private string NewSession(PlayerAccount player)
        {
            string session = Guid.NewGuid().ToString("N");
            _sessions[session] = player;
            return session;
        }

        private static DateTime ParseDate(string date)
        {
            return DateTime.ParseExact(date, DATE_FORMAT, CultureInfo.InvariantCulture);
        }

        private static string Error(int error)
        {
            return Reply(new { error = error });
        }

        private static string Reply(object answer)
        {
            return JsonConvert.SerializeObject(answer);
        }
    }
}
