/*
 * Holds in memory everything the server provider loads for the screens: the session, the player,
 * the season, the rankings, the dictionaries and the translations. Initialize keeps the object
 * across scene loads and starts every list and dictionary empty, so screens can read them before
 * the server provider has filled them.
 */
using System.Collections.Generic;
using Assets.Content.Scripts.System.ServerProvider.ServerRequest;
using Assets.Content.Scripts.System.ServerProvider.SQLite;
using UnityEngine;

namespace Assets.Content.Scripts.System
{
    public class DataBaseHolder : MonoBehaviour
    {
        private string _sessionId = string.Empty;
        private PlayerInformation _playerInformation;
        private List<PlayerStatistic> _playerStatistic;
        private bool _seasonEnd;
        private SeasonEndTime _seasonEndTime;
        private Dictionary<int, SeasonPlayersFinalistsData[]> _seasonPlayersFinalists;
        private Dictionary<int, List<SeasonTeamsFinalistsData>> _seasonTeamsFinalists;
        private List<AllSeasonsInfo> _allSeasonsInfo;
        private List<TeamsRankings> _teamsList;
        private List<CountryRankings> _countrysRankings;
        private List<WorldRankings> _worldRankings;
        private List<Continents> _continents;
        private List<ContinentsList> _continentsList;
        private List<CountrysList> _countrysList;
        private List<Tournaments> _tournaments;
        private List<TournamentsList> _tournamentsList;
        private Dictionary<string, string> _languages;

        public string SessionId
        {
            get { return _sessionId; }
            set { _sessionId = value; }
        }

        public PlayerInformation PlayerInformation
        {
            get { return _playerInformation; }
            set { _playerInformation = value; }
        }

        public List<PlayerStatistic> PlayerStatistic
        {
            get { return _playerStatistic; }
            set { _playerStatistic = value; }
        }

        /// <summary>
        /// Set when the season ended while the game was away; cleared once the season-completed
        /// screen has been shown.
        /// </summary>
        public bool SeasonEnd
        {
            get { return _seasonEnd; }
            set { _seasonEnd = value; }
        }

        public SeasonEndTime SeasonEndTime
        {
            get { return _seasonEndTime; }
            set { _seasonEndTime = value; }
        }

        /// <summary>
        /// The finalist players of each completed season, by season id.
        /// </summary>
        public Dictionary<int, SeasonPlayersFinalistsData[]> SeasonPlayersFinalists
        {
            get { return _seasonPlayersFinalists; }
            set { _seasonPlayersFinalists = value; }
        }

        /// <summary>
        /// The finalist teams of each completed season, by season id.
        /// </summary>
        public Dictionary<int, List<SeasonTeamsFinalistsData>> SeasonTeamsFinalists
        {
            get { return _seasonTeamsFinalists; }
            set { _seasonTeamsFinalists = value; }
        }

        public List<AllSeasonsInfo> AllSeasonsInfo
        {
            get { return _allSeasonsInfo; }
            set { _allSeasonsInfo = value; }
        }

        public List<TeamsRankings> TeamsList
        {
            get { return _teamsList; }
            set { _teamsList = value; }
        }

        public List<CountryRankings> CountrysRankings
        {
            get { return _countrysRankings; }
            set { _countrysRankings = value; }
        }

        public List<WorldRankings> WorldRankings
        {
            get { return _worldRankings; }
            set { _worldRankings = value; }
        }

        public List<Continents> Continents
        {
            get { return _continents; }
            set { _continents = value; }
        }

        public List<ContinentsList> ContinentsList
        {
            get { return _continentsList; }
            set { _continentsList = value; }
        }

        public List<CountrysList> CountrysList
        {
            get { return _countrysList; }
            set { _countrysList = value; }
        }

        public List<Tournaments> Tournaments
        {
            get { return _tournaments; }
            set { _tournaments = value; }
        }

        public List<TournamentsList> TournamentsList
        {
            get { return _tournamentsList; }
            set { _tournamentsList = value; }
        }

        /// <summary>
        /// The translations of the current language: localization key to text.
        /// </summary>
        public Dictionary<string, string> Languages
        {
            get { return _languages; }
            set { _languages = value; }
        }

        public void Initialize()
        {
            DontDestroyOnLoad(gameObject);

            _playerStatistic = new List<PlayerStatistic>();
            _seasonPlayersFinalists = new Dictionary<int, SeasonPlayersFinalistsData[]>();
            _seasonTeamsFinalists = new Dictionary<int, List<SeasonTeamsFinalistsData>>();
            _allSeasonsInfo = new List<AllSeasonsInfo>();
            _teamsList = new List<TeamsRankings>();
            _countrysRankings = new List<CountryRankings>();
            _worldRankings = new List<WorldRankings>();
            _continents = new List<Continents>();
            _continentsList = new List<ContinentsList>();
            _countrysList = new List<CountrysList>();
            _tournaments = new List<Tournaments>();
            _tournamentsList = new List<TournamentsList>();
            _languages = new Dictionary<string, string>();
        }
    }
}
