/*
 * Runs the app's startup exchange with the game server and keeps SQLite, saved JSON files and the
 * shared DataBaseHolder in step with it. Initialize sends a version check, and each response
 * handler stores its data and calls the next request. The chain runs from the version check,
 * through a dictionary download when needed and registration or authorization, then player data,
 * season end time, season finalists, all seasons, team rankings, country rankings and world
 * rankings. _currentReques records the step in flight, so OfflineHandler can finish that step from
 * local data and keep the chain going, while server error 21 signs in again and resends a pending
 * write. After the first full load, a coroutine repeats the ranking part of the chain on a timer.
 */
using Newtonsoft.Json;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Assets.Content.Scripts.System.ServerProvider.SQLite;
using Assets.Content.Scripts.System.ServerProvider.ServerRequest;
using Assets.Content.Scripts.Core.UI.Screens;
using System;

namespace Assets.Content.Scripts.System.ServerProvider
{
    /// <summary>
    /// Unity component that owns the request and SQLite managers. Each response handler ends by
    /// calling the next request method, so the order of the load chain lives in these handler
    /// bodies and changes there reorder it.
    /// </summary>
    public class ServerProviderMainController : MonoBehaviour, IServerProviderSystemLogick, IServerProviderGameLogick
    {
        /// <summary>
        /// Made in Initialize as its own GameObject when not already set. Every server call goes
        /// through its SendRequest with a typed callback that receives the parsed response.
        /// </summary>
        private RequestManager _requestManager;

        /// <summary>
        /// Local store written by the online handlers and read back by OfflineHandler, so both
        /// paths fill DataBaseHolder from the same tables.
        /// </summary>
        private SQLiteManager _sqliteManager = new SQLiteManager();
        private DataBaseHolder _dataBaseHolder;


        /// <summary>
        /// Country id of the latest ChangeCountry call. ChangeCountryResponse and ResendRequest
        /// read it, so ChangeCountry sets it before sending. It is -1 until the first call.
        /// </summary>
        private int _newCountryId = -1;
        /// <summary>
        /// Server versions from the last CheckVersion. LoadDataBaseResponse writes them to DataInfo
        /// only after the dictionaries are saved, so when that response never arrives the old
        /// version stays stored and the next start downloads again.
        /// </summary>
        private DataInfo _versions = new DataInfo();

        /// <summary>
        /// The step now waiting for the server. Each request method sets it before sending, and
        /// OfflineHandler, ResendRequest and the error 21 callback switch on it, so a step that
        /// skips setting it is handled as the previous step.
        /// </summary>
        private ServerProviderCurrentReques _currentReques = ServerProviderCurrentReques.Default;
        /// <summary>
        /// Mirrors the RequestPool table. AddToPoolList reloads it from SQLite before each check,
        /// so a request type is stored at most once, also across restarts.
        /// </summary>
        private List<RequestPool> _requestPool = new List<RequestPool>();
        /// <summary>
        /// Identities passed to the last AddNewId, read by AddNewIdResponse and ResendRequest. Null
        /// until AddNewId runs.
        /// </summary>
        private List<Authorization> _newId;
        /// <summary>
        /// Rankings passed to the last SetRankings. SetRankingsResponse writes the server ranking
        /// back into its entry.
        /// </summary>
        private List<TeamRanking> _newTeamRanking;

        /// <summary>
        /// Seconds between ranking refreshes in UploadCoroutine, measured with
        /// Time.realtimeSinceStartup.
        /// </summary>
        private int _uploadTime = 120;
        /// <summary>
        /// True makes GetSeasonFinalDataResponse continue into GetAllSeasonInfo and the ranking
        /// chain. False, as ReloadSeasonFinalData leaves it, also continues there, and raises
        /// ReloadSeasonFinalData once the finalists are in.
        /// </summary>
        private bool _seasonLoadNext = true;

        /// <summary>
        /// True from Initialize until the first full load ends. It decides whether the end of the
        /// chain reports completion and starts UploadCoroutine, and whether GetCountryRankings
        /// raises its own Start status.
        /// </summary>
        private bool _initModule = false;
        /// <summary>
        /// Set by OfflineHandler and cleared only by CheckOnlineResponce.
        /// </summary>
        private bool _isOffline = false;
        /// <summary>
        /// Guard so that at most one CheckOnlineCoroutine round runs at a time.
        /// </summary>
        private bool _isOfflineCoroutineStart = false;

        /// <summary>
        /// Realtime of the last refresh. UploadCoroutine compares it with _uploadTime.
        /// </summary>
        private float _coroutineTimer;

        /// <summary>
        /// Fallback language name used by LoadLocalization when the application language has no
        /// Languages row.
        /// </summary>
        private const string DEFAULT_LANGUADE = "English";

        #region Public property

        /// <summary>
        /// True from the first offline event until a version probe gets a response.
        /// </summary>
        public bool IsOffline
        {
            get { return _isOffline; }
        }

        #endregion


        #region Setup

        /// <summary>
        /// Entry point, and it must run before any public request method, because it creates the
        /// RequestManager and subscribes to the offline and server error events. It then starts the
        /// chain with CheckVersion.
        /// </summary>
        public void Initialize()
        {
            // Keeps the object, its coroutines and its event subscriptions alive across scene
            // loads.
            DontDestroyOnLoad(gameObject);
            if (_requestManager == null)
            {
                _requestManager = new GameObject("RequestManager", typeof(RequestManager)).GetComponent<RequestManager>();
            }
            _requestManager.Initialize();
            Singleton<EventsHolder>.Instance.SetOfflineEvent += OfflineHandler;
            Singleton<EventsHolder>.Instance.ServerErrorEvent += ServerErrorHandler;
            // Set before the chain starts, so the last step knows this is the first load.
            _initModule = true;

            CheckVersion();
        }

        #endregion


        #region RequresFunctions

        /// <summary>
        /// First server step. Its response chooses between a full dictionary download, the stored
        /// dictionaries, or stopping at the critical update panel.
        /// </summary>
        private void CheckVersion()
        {
            _currentReques = ServerProviderCurrentReques.CheckVersion;

            Singleton<EventsHolder>.Instance.ServerDownloadStatus(new DownloadStatus(ServerProvideDownloadIndicator.DataBase, 1));

            _requestManager.SendRequest<AllVersionResponse>(CheckVersionResponce, JsonConvert.SerializeObject(new BaseRequest(CallType.Version)));
        }

        /// <summary>
        /// criticalUpdate stays true unless the server marks the build critical and the local build
        /// differs. Only in that case is the panel shown and nothing else loads. Example: critical
        /// true with server build "1.2" and local "1.3" stops the chain, while critical false never
        /// stops it, whatever the builds are.
        /// </summary>
        private void CheckVersionResponce(AllVersionResponse data)
        {
            bool criticalUpdate = true;
            bool startCheckFirstStart = false;

            // Read before any reimport below, so the branches use the DataInfo rows that existed
            // before it.
            List<DataInfo> dataInfo = _sqliteManager.GetTableValue<DataInfo>();
            if (data.critical && data.build != Singleton<ApplicationController>.Instance.BuildVersion)
            {
                criticalUpdate = false;
                Singleton<EventsHolder>.Instance.ShowCriticalPanel();
            }
            // A database that IsCurrentDataBase rejects is rebuilt and keeps only the player
            // identity. This runs even when the critical panel was shown.
            if (!_sqliteManager.IsCurrentDataBase())
            {
                ReimportDataBase();
            }
            if (criticalUpdate)
            {
                // Kept for LoadDataBaseResponse, which stores these versions once the new
                // dictionaries are saved.
                _versions = new DataInfo(1, data.db, data.cont);
                if (dataInfo.Count > 0)
                {
                    // Changed dictionary version: the download panel is shown and the dictionaries
                    // are fetched again, and CheckFirstStart then comes from LoadDataBaseResponse,
                    // not from this method.
                    if (!dataInfo[0].BaseVersion.Equals(data.db))
                    {
                        Singleton<EventsHolder>.Instance.ShowDownloadPanel();
                        LoadDataBase();
                    }
                    else
                    {
                        // Same dictionary version: Start and LoadDataBase statuses are raised,
                        // then DataBaseHolder is filled from the local tables.
                        Singleton<EventsHolder>.Instance.UpdateServerData(ServerDataUpdateStatus.Start);
                        Singleton<EventsHolder>.Instance.UpdateServerData(ServerDataUpdateStatus.LoadDataBase);
                        LoadDictionary();
                        startCheckFirstStart = true;
                    }
                    // The content version is compared only here. A match on both versions also
                    // leads to CheckFirstStart, and a changed content version with the same
                    // dictionary version still never calls LoadContent.
                    if (dataInfo[0].BaseVersion.Equals(data.db) && dataInfo[0].DataVersion.Equals(data.cont))
                    {
                        startCheckFirstStart = true;
                    }
                }
                else
                {
                    // No DataInfo row: both requests are sent one after the other. LoadContent
                    // sets _currentReques last, so an offline event from here is handled by the
                    // LoadContent case.
                    Debug.LogError(string.Format("[{0}][VersionResponce]ERROR: dataInfo not load", GetType().Name));
                    LoadDataBase();
                    LoadContent();
                }
            }
            if (startCheckFirstStart)
            {
                CheckFirstStart();
            }
        }

        /// <summary>
        /// Reads the identity before the database file is destroyed, then writes a fresh PlayerInfo
        /// row with id 0, country 0 and ranking 0 and the current time. Because the id is 0 and not
        /// -1, CheckFirstStart then takes the Authorization path.
        /// </summary>
        private void ReimportDataBase()
        {
            string playerIdentity = _sqliteManager.GetPlayerIdentity();
            Singleton<ApplicationController>.Instance.FileManager.DestroyDataBase(_sqliteManager.DataBaseName);
            _sqliteManager.SetPlayerInfo(new PlayerInfo(0, playerIdentity, 0, 0, DateTime.Now.ToString()));
        }

        /// <summary>
        /// Id -1 in the first PlayerInfo row marks an unregistered player. Any other id, including
        /// the 0 written by ReimportDataBase and RegistrationResponse, goes to Authorization. At
        /// least one PlayerInfo row must exist, or the index throws.
        /// </summary>
        private void CheckFirstStart()
        {
            _currentReques = ServerProviderCurrentReques.CheckFirstStart;

            List<PlayerInfo> playerInfo = _sqliteManager.GetTableValue<PlayerInfo>();
            if (playerInfo[0].Id == -1)
            {
                Registration();
            }
            else
            {
                Authorization();
            }
        }

        private void LoadDataBase()
        {
            _currentReques = ServerProviderCurrentReques.LoadDataBase;

            Singleton<EventsHolder>.Instance.ServerDownloadStatus(new DownloadStatus(ServerProvideDownloadIndicator.DataBase, 2));

            _requestManager.SendRequest<DictionaryResponse>(LoadDataBaseResponse, JsonConvert.SerializeObject(new BaseRequest(CallType.GetDictionaries)));
        }

        /// <summary>
        /// Copies each server dictionary array into row objects whose first value is the 1-based
        /// position in the array, with the server id kept in its own field. For example, the third
        /// country gets row 3 whatever its server id is. All arrays are saved in one SetDictionary
        /// call.
        /// </summary>
        private void LoadDataBaseResponse(DictionaryResponse data)
        {
            CountrysList[] countrysList = new CountrysList[data.countrysList.Length];
            ContinentsList[] continentsList = new ContinentsList[data.continentsList.Length];
            Continents[] continents = new Continents[data.continents.Length];
            TeamsRankings[] teamsList = new TeamsRankings[data.teamsList.Length];
            Languages[] languages = new Languages[data.languagesList.Length];
            LocalizationKey[] localizationKey = new LocalizationKey[data.localizationKeyList.Length];
            Tournaments[] tournaments = new Tournaments[data.tournaments.Length];
            TournamentsList[] tournamentsList = new TournamentsList[data.tournamentsList.Length];

            for (int i = 0; i < data.countrysList.Length; i++)
            {
                countrysList[i] = new CountrysList(i + 1, data.countrysList[i].name, data.countrysList[i].description, data.countrysList[i].id);
            }


            for (int j = 0; j < data.continentsList.Length; j++)
            {
                continentsList[j] = new ContinentsList(j + 1, data.continentsList[j].name, data.continentsList[j].description, data.continentsList[j].id);
            }


            for (int l = 0; l < data.continents.Length; l++)
            {
                continents[l] = new Continents(l + 1, data.continents[l].countryId, data.continents[l].continentId);
            }


            for (int i = 0; i < data.teamsList.Length; i++)
            {
                teamsList[i] = new TeamsRankings(i + 1, data.teamsList[i].name, data.teamsList[i].ranking, data.teamsList[i].id, data.teamsList[i].shortName, data.teamsList[i].difficulty);
            }


            for (int i = 0; i < data.languagesList.Length; i++)
            {
                languages[i] = new Languages(i + 1, data.languagesList[i].languagesId, data.languagesList[i].name);
            }


            for (int i = 0; i < data.localizationKeyList.Length; i++)
            {
                localizationKey[i] = new LocalizationKey(i + 1, data.localizationKeyList[i].keyId, data.localizationKeyList[i].key);
            }
            #region TEST -- SAVE LOCALIZATION TO JSON FILES
            // Groups localization rows by language id and writes one JSON file under Configs per
            // language name, which LoadLocalization reads later. Each language scans the whole
            // localization list, so the work is languages times rows.
            for (int i = 0; i < data.languagesList.Length; i++)
            {
                List<Localization> loadLocalizationList = new List<Localization>();
                for (int j = 0; j < data.localizationsList.Length; j++)
                {
                    if (data.localizationsList[j].languagesId == data.languagesList[i].languagesId)
                    {
                        loadLocalizationList.Add(data.localizationsList[j]);
                    }
                }
                Singleton<ApplicationController>.Instance.FileManager.SaveData(ServerProvideDownloadIndicator.Configs, JsonConvert.SerializeObject(loadLocalizationList), data.languagesList[i].name);
            }
            #endregion
            for (int i = 0; i < data.tournaments.Length; i++)
            {
                tournaments[i] = new Tournaments(i + 1,data.tournaments[i].tournamentsId, data.tournaments[i].name);
            }


            for (int i = 0; i < data.tournamentsList.Length; i++)
            {
                tournamentsList[i] = new TournamentsList(i + 1, data.tournamentsList[i].tournamentsId, data.tournamentsList[i].teamId);
            }


            // Rows are saved before SetDataInfo, so the version is recorded only after the data
            // exists.
            _sqliteManager.SetDictionary(countrysList, continentsList, continents, teamsList, languages, localizationKey, tournaments, tournamentsList);
            _sqliteManager.SetDataInfo(new DataInfo(0, _versions.BaseVersion, _versions.DataVersion));
            // LoadDictionary reads the rows just saved, and its LoadLocalization reads the
            // language files written above.
            LoadDictionary();
            CheckFirstStart();
        }

        /// <summary>
        /// Requests the combined art, sound and configs hashes. Only CheckVersionResponce calls it,
        /// when no DataInfo row exists.
        /// </summary>
        private void LoadContent()
        {
            _currentReques = ServerProviderCurrentReques.LoadContent;

            Singleton<EventsHolder>.Instance.ServerDownloadStatus(new DownloadStatus(ServerProvideDownloadIndicator.CheckContent, 0));

            _requestManager.SendRequest<AllHashResponse>(LoadContentResponse, JsonConvert.SerializeObject(new HashRequest(CallType.Hash, HeshType.All)));
        }

        private void LoadContentResponse(AllHashResponse data)
        {
            //start check
            List<AllHashData> allHashData = _sqliteManager.GetTableValue<AllHashData>();
            // Each stored hash that differs starts its own request, so up to three can go out, and
            // _currentReques ends at the last one sent.
            if (allHashData.Count > 0)
            {
                if (!allHashData[0].Art.Equals(data.art))
                {
                    LoadArtHash();
                }
                if (!allHashData[0].Sound.Equals(data.sound))
                {
                    LoadSoundHash();
                }
                if (!allHashData[0].Configs.Equals(data.configs))
                {
                    LoadConfigsHash();
                }
            }
            else
            {
                // With no stored hash row, only the log is written and no hash request goes out.
                Debug.LogError(string.Format("[{0}][LoadDataBaseResponse]ERROR: allHashData not load", GetType().Name));
            }
        }

        /// <summary>
        /// Sets the art download indicator and asks for the art hash alone.
        /// </summary>
        private void LoadArtHash()
        {
            _currentReques = ServerProviderCurrentReques.LoadArtHash;

            Singleton<EventsHolder>.Instance.ServerDownloadStatus(new DownloadStatus(ServerProvideDownloadIndicator.Arts, 1));

            _requestManager.SendRequest<HashResponse>(LoadArtHashResponse, JsonConvert.SerializeObject(new HashRequest(CallType.Hash, HeshType.Art)));
        }

        private void LoadArtHashResponse(HashResponse data)
        {
        }

        /// <summary>
        /// Sets the sound download indicator and asks for the sound hash alone.
        /// </summary>
        private void LoadSoundHash()
        {
            _currentReques = ServerProviderCurrentReques.LoadSoundHash;

            Singleton<EventsHolder>.Instance.ServerDownloadStatus(new DownloadStatus(ServerProvideDownloadIndicator.Sounds, 1));

            _requestManager.SendRequest<HashResponse>(LoadSoundHashResponse, JsonConvert.SerializeObject(new HashRequest(CallType.Hash, HeshType.Sound)));
        }

        private void LoadSoundHashResponse(HashResponse data)
        {
        }

        /// <summary>
        /// Sets the configs download indicator and asks for the configs hash alone.
        /// </summary>
        private void LoadConfigsHash()
        {
            _currentReques = ServerProviderCurrentReques.LoadConfigsHash;

            Singleton<EventsHolder>.Instance.ServerDownloadStatus(new DownloadStatus(ServerProvideDownloadIndicator.Configs, 1));

            _requestManager.SendRequest<HashResponse>(LoadConfigsHashResponse, JsonConvert.SerializeObject(new HashRequest(CallType.Hash, HeshType.Configs)));
        }

        private void LoadConfigsHashResponse(HashResponse data)
        {
        }

        /// <summary>
        /// Sent when CheckFirstStart finds id -1. Offline, its case shows the no internet screen,
        /// because the chain cannot go on without a server login.
        /// </summary>
        private void Registration()
        {
            _currentReques = ServerProviderCurrentReques.Registration;

            _requestManager.SendRequest<RegistrationResponse>(RegistrationResponse, JsonConvert.SerializeObject(new BaseRequest(CallType.Registration)));
        }

        /// <summary>
        /// Stores the session and new login only when no Facebook, login or mobile identity is
        /// stored yet. It then resets the identity file to an empty PlayerIdentiytData and writes
        /// PlayerInfo with id 0, so later starts go to Authorization.
        /// </summary>
        private void RegistrationResponse(RegistrationResponse data)
        {
            List<PlayerInfo> playerInfo = _sqliteManager.GetTableValue<PlayerInfo>();
            PlayerIdentiytData identiytData = GetPlayerIdentiytData();
            if (string.IsNullOrEmpty(identiytData.FacebookId) && string.IsNullOrEmpty(playerInfo[0].LoginId) && string.IsNullOrEmpty(identiytData.MobileId))
            {
                Singleton<ApplicationController>.Instance.DataBaseHolder.SessionId = data.sessionId;
                Singleton<ApplicationController>.Instance.FileManager.SaveData(ServerProvideDownloadIndicator.DataBase, JsonConvert.SerializeObject(new PlayerIdentiytData()), "PlayerIdentiytData");
                _sqliteManager.SetPlayerInfo(new PlayerInfo(0, data.loginId, data.countryId, 0, DateTime.Now.ToString()));
            }
            else
            {
                Debug.LogError(string.Format("[{0}][RegistrationResponse]Registration is already done", GetType().Name));
            }
            // Reached in both branches, so an already registered player still continues the chain.
            GetPlayerInfo();
        }


        /// <summary>
        /// Sends one credential, chosen in order: Facebook id, then mobile id, then the stored
        /// login. The first non-empty one wins even when others exist.
        /// </summary>
        private void Authorization()
        {
            Singleton<EventsHolder>.Instance.UpdateServerData(ServerDataUpdateStatus.Authorization);
            _currentReques = ServerProviderCurrentReques.Authorization;

            List<PlayerInfo> playerInfo = _sqliteManager.GetTableValue<PlayerInfo>();
            List<Authorization> data = new List<Authorization>();
            PlayerIdentiytData identiytData = GetPlayerIdentiytData();
            if (!string.IsNullOrEmpty(identiytData.FacebookId))
            {
                data.Add(new Authorization(AuthorizationType.Facebook, identiytData.FacebookId));
            }
            else if (!string.IsNullOrEmpty(identiytData.MobileId))
            {
                data.Add(new Authorization(AuthorizationType.Mobile, identiytData.MobileId));
            }
            else
            {
                data.Add(new Authorization(AuthorizationType.Login, playerInfo[0].LoginId));
            }

            _requestManager.SendRequest<AuthorizationResponse>(AuthorizationResponse, JsonConvert.SerializeObject(new AuthorizationRequest(CallType.Authorization, data, false)));
        }


        /// <summary>
        /// Stores the new session, then rewrites PlayerInfo with every field kept except the last
        /// entrance, which becomes the current time. A PlayerInfo row must exist.
        /// </summary>
        private void AuthorizationResponse(AuthorizationResponse data)
        {
            Singleton<ApplicationController>.Instance.DataBaseHolder.SessionId = data.sessionId;
            List<PlayerInfo> playerInfo = _sqliteManager.GetTableValue<PlayerInfo>();
            _sqliteManager.SetPlayerInfo(new PlayerInfo(playerInfo[0].Id, playerInfo[0].LoginId, playerInfo[0].CountryId, playerInfo[0].Ranking, DateTime.Now.ToString()));
            GetPlayerInfo();
        }

        /// <summary>
        /// Makes no server request. It reads PlayerInfo and the identity file, sets
        /// PlayerInformation only when the id is not -1, and moves on. OfflineHandler has no case
        /// for this step.
        /// </summary>
        private void GetPlayerInfo()
        {
            _currentReques = ServerProviderCurrentReques.GetPlayerInfo;

            List<PlayerInfo> playerInfo = _sqliteManager.GetTableValue<PlayerInfo>();
            PlayerIdentiytData identiytData = GetPlayerIdentiytData();
            if (playerInfo[0].Id != -1)
            {
                string indefiedId = string.Empty;
                // Same priority as Authorization, so the identifier shown is the credential the
                // server was last sent.
                if (!string.IsNullOrEmpty(identiytData.FacebookId))
                {
                    indefiedId = identiytData.FacebookId;
                }
                else if (!string.IsNullOrEmpty(identiytData.MobileId))
                {
                    indefiedId = identiytData.MobileId;
                }
                else
                {
                    indefiedId = playerInfo[0].LoginId;
                }
                Singleton<ApplicationController>.Instance.DataBaseHolder.PlayerInformation = new PlayerInformation(playerInfo[0].CountryId, playerInfo[0].Ranking, indefiedId);
            }
            GetPlayerStatistic();
        }

        /// <summary>
        /// Local only. It also resets _seasonLoadNext to true, so this path's finalists step
        /// continues normally, undoing any earlier ReloadSeasonFinalData setting.
        /// </summary>
        private void GetPlayerStatistic()
        {
            _currentReques = ServerProviderCurrentReques.GetPlayerStatistic;

            Singleton<ApplicationController>.Instance.DataBaseHolder.PlayerStatistic = _sqliteManager.GetTableValue<PlayerStatistic>();
            _seasonLoadNext = true;
            GetSeasonEndTime();
        }

        private void GetSeasonEndTime()
        {
            _currentReques = ServerProviderCurrentReques.GetSeasonEndTime;

            _requestManager.SendRequest<SeasonEndTimeResponse>(GetSeasonEndTimeResponse, JsonConvert.SerializeObject(new SessionRequest(CallType.GetSeasonEndTime, Singleton<ApplicationController>.Instance.DataBaseHolder.SessionId)));
        }

        /// <summary>
        /// A season id that differs from the stored LastEntrySeason marks SeasonEnd and stores the
        /// new id. Example: stored 4, server 5 sets SeasonEnd true and stores 5, and the next start
        /// with 5 leaves SeasonEnd as it was. This method never clears it. A LastEntrySeason row
        /// must exist.
        /// </summary>
        private void GetSeasonEndTimeResponse(SeasonEndTimeResponse data)
        {
            List<LastEntrySeason> lastEntrySeason = _sqliteManager.GetTableValue<LastEntrySeason>();
            if (lastEntrySeason[0].SeasonId != data.seasonId)
            {
                Singleton<ApplicationController>.Instance.DataBaseHolder.SeasonEnd = true;
                _sqliteManager.UpdateLastEntrySeason(data.seasonId);
            }
            // Stored in SQLite with row id 0, so the offline case for this step can read it back
            // as the first row.
            SeasonEndTime seasonEndTime = new SeasonEndTime(0, data.seasonId, data.days, data.hours, data.minutes);
            _sqliteManager.SetSeasonEndTime(seasonEndTime);
            Singleton<ApplicationController>.Instance.DataBaseHolder.SeasonEndTime = seasonEndTime;

            GetSeasonFinalData();
        }

        private void GetSeasonFinalData()
        {
            _currentReques = ServerProviderCurrentReques.GetSeasonFinalData;

            _requestManager.SendRequest<SeasonFinalDataResponse>(GetSeasonFinalDataResponse, JsonConvert.SerializeObject(new SessionRequest(CallType.GetSeasonFinalData, Singleton<ApplicationController>.Instance.DataBaseHolder.SessionId)));
        }

        /// <summary>
        /// Replaces the team finalist rows and the player finalist dictionary. Each season's
        /// players go to the file "Season_" plus the season id, which the offline case reads back,
        /// and into memory. Each team becomes a SQLite row whose first value is the season's index
        /// in this response, so the teams of one season share it.
        /// </summary>
        private void GetSeasonFinalDataResponse(SeasonFinalDataResponse data)
        {
            _sqliteManager.DestroyOldData<SeasonTeamsFinalists>(TableName.SeasonTeamsFinalists);
            Singleton<ApplicationController>.Instance.DataBaseHolder.SeasonPlayersFinalists = new Dictionary<int, SeasonPlayersFinalistsData[]>();
            for (int i = 0; i < data.data.Length; i++)
            {
                Singleton<ApplicationController>.Instance.FileManager.SaveData(ServerProvideDownloadIndicator.DataBase, JsonConvert.SerializeObject(data.data[i].players), "Season_" + data.data[i].seasonId);
                // A season id repeated in the response makes Dictionary.Add throw, and the steps
                // after it do not run.
                Singleton<ApplicationController>.Instance.DataBaseHolder.SeasonPlayersFinalists.Add(data.data[i].seasonId, data.data[i].players);
                for (int j = 0; j < data.data[i].teams.Length; j++)
                {
                    SeasonTeamsFinalists seasonTeamsFinalists = new SeasonTeamsFinalists(i, data.data[i].seasonId, data.data[i].teams[j].teamId, data.data[i].teams[j].position, data.data[i].teams[j].ranking);
                    _sqliteManager.SetSeasonTeamsFinalists(seasonTeamsFinalists);
                }
            }

            // Memory is rebuilt from SQLite rather than from the response, so it holds exactly the
            // rows just stored.
            LoadSeasonTeamsFinalistsDictionary();
            // Both branches go on to GetAllSeasonInfo. Only the reload path raises
            // ReloadSeasonFinalData, right after that request is sent.
            if (_seasonLoadNext)
            {
                _seasonLoadNext = false;
                GetAllSeasonInfo();
            }
            else
            {
                GetAllSeasonInfo();
                Singleton<EventsHolder>.Instance.ReloadSeasonFinalData();
            }
        }

        /// <summary>
        /// Groups the stored finalist rows by season. Example: rows (season 3, team 7), (season 3,
        /// team 9) and (season 4, team 2) give {3: [7, 9], 4: [2]}, with teams kept in the order
        /// the table returns them.
        /// </summary>
        private void LoadSeasonTeamsFinalistsDictionary()
        {
            Singleton<ApplicationController>.Instance.DataBaseHolder.SeasonTeamsFinalists = new Dictionary<int, List<SeasonTeamsFinalistsData>>();
            List<SeasonTeamsFinalists> seasonTeamsFinalists = _sqliteManager.GetTableValue<SeasonTeamsFinalists>();

            for (int i = 0; i < seasonTeamsFinalists.Count; i++)
            {
                if (!Singleton<ApplicationController>.Instance.DataBaseHolder.SeasonTeamsFinalists.ContainsKey(seasonTeamsFinalists[i].SeasonId))
                {
                    Singleton<ApplicationController>.Instance.DataBaseHolder.SeasonTeamsFinalists.Add(seasonTeamsFinalists[i].SeasonId, new List<SeasonTeamsFinalistsData>());
                }
                Singleton<ApplicationController>.Instance.DataBaseHolder.SeasonTeamsFinalists[seasonTeamsFinalists[i].SeasonId].Add(new SeasonTeamsFinalistsData(seasonTeamsFinalists[i].Position,seasonTeamsFinalists[i].Ranking, seasonTeamsFinalists[i].TeamId));
            }
        }

        private void GetAllSeasonInfo()
        {
            _currentReques = ServerProviderCurrentReques.GetAllSeasonInfo;
            _requestManager.SendRequest<AllSeasonsInfoResponse>(GetAllSeasonInfoResponse, JsonConvert.SerializeObject(new SessionRequest(CallType.GetAllSeasonInfo, Singleton<ApplicationController>.Instance.DataBaseHolder.SessionId)));
        }

        /// <summary>
        /// Clears the table, stores each season with its response index as row id, then reads
        /// memory back from SQLite.
        /// </summary>
        private void GetAllSeasonInfoResponse(AllSeasonsInfoResponse data)
        {
            _sqliteManager.DestroyOldData<AllSeasonsInfo>(TableName.AllSeasonsInfo);
            for (int i = 0; i < data.data.Length; i++)
            {
                _sqliteManager.SetAllSeasonsInfo(new AllSeasonsInfo(i, data.data[i].seasonId, data.data[i].name, data.data[i].start, data.data[i].end));
            }
            Singleton<ApplicationController>.Instance.DataBaseHolder.AllSeasonsInfo = _sqliteManager.GetTableValue<AllSeasonsInfo>();
            GetTeamRankings();
        }

        private void GetTeamRankings()
        {
            _currentReques = ServerProviderCurrentReques.GetTeamRankings;

            _requestManager.SendRequest<TeamRankingResponse>(GetTeamRankingsResponse, JsonConvert.SerializeObject(new SessionRequest(CallType.GetTeamRankings, Singleton<ApplicationController>.Instance.DataBaseHolder.SessionId)));
        }

        /// <summary>
        /// Updates each ranking in SQLite and in the in-memory list, matched by server team id. The
        /// list is then read again from SQLite, so memory ends as the table holds it. A team id
        /// missing from the list only reaches UpdateTeamRankings.
        /// </summary>
        private void GetTeamRankingsResponse(TeamRankingResponse data)
        {
            Singleton<ApplicationController>.Instance.DataBaseHolder.TeamsList = _sqliteManager.GetTableValue<TeamsRankings>();
            for (int i = 0; i < data.data.Length; i++)
            {
                _sqliteManager.UpdateTeamRankings(data.data[i]);
                TeamsRankings teamRankings = Singleton<ApplicationController>.Instance.DataBaseHolder.TeamsList.FirstOrDefault(element => element.TeamId == data.data[i].teamId);
                if (teamRankings != null)
                {
                    teamRankings.Ranking = data.data[i].ranking;
                }
            }
            Singleton<ApplicationController>.Instance.DataBaseHolder.TeamsList = _sqliteManager.GetTableValue<TeamsRankings>();

            // The refresh from UploadCoroutine enters here as well, so every refresh also runs the
            // country and world ranking steps.
            GetCountryRankings();
        }

        /// <summary>
        /// Start is raised only after the first load, for the timed refresh and the ChangeCountry
        /// follow-up. During startup the status was opened earlier, and the world ranking step or
        /// its offline case raises End.
        /// </summary>
        private void GetCountryRankings()
        {
            if (!_initModule)
            {
                Singleton<EventsHolder>.Instance.UpdateServerData(ServerDataUpdateStatus.Start);
            }
            _currentReques = ServerProviderCurrentReques.GetCountryRankings;

            _requestManager.SendRequest<CountryRankingResponse>(GetCountryRankingsResponse, JsonConvert.SerializeObject(new SessionRequest(CallType.GetCountryRankings, Singleton<ApplicationController>.Instance.DataBaseHolder.SessionId)));
        }

        private void GetCountryRankingsResponse(CountryRankingResponse data)
        {
            // Old country rankings are replaced in SQLite, where the offline path reads them, and
            // the new list also goes to the "CountryRankings" JSON file and memory.
            _sqliteManager.DestroyOldData<CountryRankings>(TableName.CountryRankings);
            // Row ids are 1-based positions in the response, and the position value comes from the
            // server. The row list is also what goes to the file and to memory.
            List<CountryRankings> countrysRankings = new List<CountryRankings>();
            for (int i = 0; i < data.data.Length; i++)
            {
                countrysRankings.Add(new CountryRankings(i + 1, data.data[i].name, data.data[i].ranking, data.data[i].position));
                _sqliteManager.SetCountryRankings(countrysRankings[i]);
            }
            Singleton<ApplicationController>.Instance.FileManager.SaveData(ServerProvideDownloadIndicator.DataBase, JsonConvert.SerializeObject(countrysRankings), "CountryRankings");
            Singleton<ApplicationController>.Instance.DataBaseHolder.CountrysRankings = countrysRankings;
            GetWorldRankings();
        }

        private void GetWorldRankings()
        {
            _currentReques = ServerProviderCurrentReques.GetWorldRankings;
            _requestManager.SendRequest<WorldRankingsResponse>(GetWorldRankingsResponse, JsonConvert.SerializeObject(new SessionRequest(CallType.GetWorldRankings, Singleton<ApplicationController>.Instance.DataBaseHolder.SessionId)));
        }

        /// <summary>
        /// Last step of the chain. It closes the update status and, on the first load only, reports
        /// completion and starts the refresh loop.
        /// </summary>
        private void GetWorldRankingsResponse(WorldRankingsResponse data)
        {
            List<WorldRankings> worldRankings = new List<WorldRankings>();
            for (int i = 0; i < data.data.Length; i++)
            {
                worldRankings.Add(new WorldRankings(i + 1, data.data[i].countryId, data.data[i].position, data.data[i].name, data.data[i].ranking));
            }
            Singleton<ApplicationController>.Instance.FileManager.SaveData(ServerProvideDownloadIndicator.DataBase, JsonConvert.SerializeObject(worldRankings), "WorldRankings");
            Singleton<ApplicationController>.Instance.DataBaseHolder.WorldRankings = worldRankings;
            Singleton<EventsHolder>.Instance.UpdateServerData(ServerDataUpdateStatus.End);
            if (_initModule)
            {
                Singleton<EventsHolder>.Instance.ServerProviderInitializeComplite();
                // Timer reset so the first refresh comes _uploadTime seconds after completion, 120
                // by default.
                _coroutineTimer = Time.realtimeSinceStartup;  
				StartCoroutine (UploadCoroutine());
                // Cleared last, so later chains skip this block and GetCountryRankings raises its
                // own Start.
                _initModule = false;
            }
        }

        /// <summary>
        /// Fills DataBaseHolder from the stored dictionary tables and then loads localization. It
        /// runs after a download, when versions match, and offline at the version and dictionary
        /// steps.
        /// </summary>
        private void LoadDictionary()
        {
            Singleton<ApplicationController>.Instance.DataBaseHolder.Continents = _sqliteManager.GetTableValue<Continents>();
            Singleton<ApplicationController>.Instance.DataBaseHolder.ContinentsList = _sqliteManager.GetTableValue<ContinentsList>();
            Singleton<ApplicationController>.Instance.DataBaseHolder.CountrysList = _sqliteManager.GetTableValue<CountrysList>();
            Singleton<ApplicationController>.Instance.DataBaseHolder.TeamsList = _sqliteManager.GetTableValue<TeamsRankings>();
            Singleton<ApplicationController>.Instance.DataBaseHolder.Tournaments = _sqliteManager.GetTableValue<Tournaments>();
            Singleton<ApplicationController>.Instance.DataBaseHolder.TournamentsList = _sqliteManager.GetTableValue<TournamentsList>();
            LoadLocalization();
        }

        /// <summary>
        /// Picks the application language when it has a Languages row, else English. When neither
        /// exists, it logs and loads nothing. Either way it raises LocalizationIsLoad, so listeners
        /// cannot tell from the event whether strings were loaded.
        /// </summary>
        private void LoadLocalization()
        {
            List<Languages> languages = _sqliteManager.GetTableValue<Languages>();
            List<LocalizationKey> localizationKeys = _sqliteManager.GetTableValue<LocalizationKey>();

            Languages item = languages.FirstOrDefault(element => element.Name == Singleton<ApplicationController>.Instance.Language);
            var languageName = string.Empty;
            if (item != null)
            {
                languageName = item.Name;
            }
            else
            {
                item = languages.FirstOrDefault(element => element.Name == DEFAULT_LANGUADE);
                if (item != null)
                {
                    languageName = item.Name;
                }
                else
                {
                    Debug.LogError(string.Format("[{0}][LoadDataBaseResponse]English Language not found", GetType().Name));
                }
            }

            if (!string.IsNullOrEmpty(languageName))
            {
                // Reads the JSON file written by LoadDataBaseResponse for that language name. A
                // null or empty list leaves the previous Languages dictionary in place.
                List<Localization> localization = JsonConvert.DeserializeObject<List<Localization>>(Singleton<ApplicationController>.Instance.FileManager.LoadData(ServerProvideDownloadIndicator.Configs, languageName));
                if (localization != null && localization.Count > 0)
                {
                    Singleton<ApplicationController>.Instance.DataBaseHolder.Languages = new Dictionary<string, string>();
                    for (int i = 0; i < localization.Count; i++)
                    {
                        // Entries are matched to key names by key id. Ids with no key are logged
                        // and skipped.
                        LocalizationKey localizationItem = localizationKeys.FirstOrDefault(element => element.KeyId == localization[i].keysId);
                        if (localizationItem != null)
                        {
                            // Dictionary.Add throws when two localization entries map to the same
                            // key name.
                            Singleton<ApplicationController>.Instance.DataBaseHolder.Languages.Add(localizationItem.Key, localization[i].data);
                        }
                        else
                        {
                            Debug.LogError(string.Format("[{0}][LoadDataBaseResponse]Key - '{1}' not found!", GetType().Name, localization[i].keysId));
                        }
                    }
                }
            }
            Singleton<EventsHolder>.Instance.LocalizationIsLoad();
        }

        /// <summary>
        /// Reads the identity file. A missing or empty value returns a new default object, so
        /// callers can test its fields without a null check.
        /// </summary>
        private PlayerIdentiytData GetPlayerIdentiytData()
        {
            PlayerIdentiytData identiytData = new PlayerIdentiytData();
            var data = Singleton<ApplicationController>.Instance.FileManager.LoadData(ServerProvideDownloadIndicator.DataBase, "PlayerIdentiytData");
            if (!string.IsNullOrEmpty(data))
            {
                identiytData = JsonConvert.DeserializeObject<PlayerIdentiytData>(data);
            }
            return identiytData;
        }

        /// <summary>
        /// Polls every frame. Every _uploadTime seconds it restarts the chain at GetTeamRankings
        /// unless a game is running, and a skipped tick still resets the timer. Example: at 121
        /// seconds with IsGame true the timer becomes 121, and the next try comes at 241.
        /// </summary>
        private IEnumerator UploadCoroutine()
        {
            while (true)
            {
                if ((Time.realtimeSinceStartup - _coroutineTimer) >= _uploadTime)
                {
                    _coroutineTimer = Time.realtimeSinceStartup;
                    if (!ApplicationController.IsGame)
                    {
                        GetTeamRankings();
                    }
                }
                yield return null;
            }
        }

        #endregion


        #region WorkingWithOfflineFunctions

        /// <summary>
        /// Raised through SetOfflineEvent. It uses _currentReques to finish the interrupted step
        /// from local data so the chain still reaches its end. Authorization, ChangeCountry and
        /// SetRankings are queued in the request pool. Reads fall back to SQLite or saved files.
        /// Hash steps, and steps with no case, do nothing here.
        /// </summary>
        private void OfflineHandler()
        {
            if (!_isOffline)
            {
                _isOffline = true;
            }
            switch (_currentReques)
            {
                // The response handler runs with an empty response, so the new identities are
                // saved locally as if the server had accepted them.
                case ServerProviderCurrentReques.AddNewId:
                    _currentReques = ServerProviderCurrentReques.Default;
                    AddNewIdResponse(new BaseResponse());
                    Singleton<EventsHolder>.Instance.AddNewIdResponse(ServerProviderResponseStatus.Done);
                    break;
                // Continues with the stored player data and the session already held, without a
                // new one.
                case ServerProviderCurrentReques.Authorization:
                    AddToPoolList();
                    _currentReques = ServerProviderCurrentReques.Default;
                    GetPlayerInfo();
                    break;
                // The new country is applied locally. ChangeCountryResponse then calls
                // GetCountryRankings, which may end in this handler again through the
                // GetCountryRankings case.
                case ServerProviderCurrentReques.ChangeCountry:
                    AddToPoolList();
                    _currentReques = ServerProviderCurrentReques.Default;
                    ChangeCountryResponse(new BaseResponse());
                    break;
                // Uses the stored dictionaries and moves on. An unregistered player then reaches
                // Registration, whose case here shows the no internet screen.
                case ServerProviderCurrentReques.CheckVersion:
                    _currentReques = ServerProviderCurrentReques.Default;
                    LoadDictionary();
                    CheckFirstStart();
                    break;
                // During the first load it sends GetTeamRankings again. If that also fails
                // offline, the GetTeamRankings case completes startup.
                case ServerProviderCurrentReques.GetCountryRankings:
                    _currentReques = ServerProviderCurrentReques.Default;
                    Singleton<ApplicationController>.Instance.DataBaseHolder.CountrysRankings = _sqliteManager.GetTableValue<CountryRankings>();
                    if (_initModule)
                    {
                        GetTeamRankings();
                    }
                    else
                    {
                        // Ends the update that GetCountryRankings started, as the world-ranking
                        // step does, so the quick loading screen closes.
                        Singleton<EventsHolder>.Instance.UpdateServerData(ServerDataUpdateStatus.End);
                    }
                    break;
                case ServerProviderCurrentReques.GetTeamRankings:
                    _currentReques = ServerProviderCurrentReques.Default;
                    Singleton<ApplicationController>.Instance.DataBaseHolder.TeamsList = _sqliteManager.GetTableValue<TeamsRankings>();
                    // When this is the last offline step of startup, it signals completion here and
                    // starts UploadCoroutine, as the world-ranking step does.
                    if (_initModule)
                    {
                        Singleton<EventsHolder>.Instance.ServerProviderInitializeComplite();
                        _coroutineTimer = Time.realtimeSinceStartup;
                        StartCoroutine(UploadCoroutine());
                        _initModule = false;
                    }
                    break;
                case ServerProviderCurrentReques.LoadArtHash:

                    break;
                case ServerProviderCurrentReques.LoadConfigsHash:

                    break;
                case ServerProviderCurrentReques.LoadContent:

                    break;
                // Only the stored dictionaries are loaded from SQLite in this case.
                case ServerProviderCurrentReques.LoadDataBase:
                    _currentReques = ServerProviderCurrentReques.Default;
                    LoadDictionary();
                    break;
                case ServerProviderCurrentReques.Registration:
                    _currentReques = ServerProviderCurrentReques.Default;
                    Singleton<ApplicationController>.Instance.UiController.ShowScreen(ScreenType.NoInternetScreen);
                    break;
                case ServerProviderCurrentReques.LoadSoundHash:

                    break;
                // Reported as done with no local ranking change. The request type waits in the
                // pool.
                case ServerProviderCurrentReques.SetRankings:
                    AddToPoolList();
                    _currentReques = ServerProviderCurrentReques.Default;
                    Singleton<EventsHolder>.Instance.SetRankingsResponse(ServerProviderResponseStatus.Done);
                    break;
                // Reads the stored world rankings, completes the first load when needed and closes
                // the update status. _currentReques is left as it is here.
                case ServerProviderCurrentReques.GetWorldRankings:
                    Singleton<ApplicationController>.Instance.DataBaseHolder.WorldRankings = _sqliteManager.GetTableValue<WorldRankings>();
                    if (_initModule)
                    {
                        Singleton<EventsHolder>.Instance.ServerProviderInitializeComplite();
                        _coroutineTimer = Time.realtimeSinceStartup;
                        StartCoroutine(UploadCoroutine());
                        _initModule = false;
                    }
                    Singleton<EventsHolder>.Instance.UpdateServerData(ServerDataUpdateStatus.End);
                    break;
                // Uses the stored end time, so a SeasonEndTime row must exist, and then tries the
                // finalists request again.
                case ServerProviderCurrentReques.GetSeasonEndTime:
                    List<SeasonEndTime> seasonEndTime = _sqliteManager.GetTableValue<SeasonEndTime>();
                    Singleton<ApplicationController>.Instance.DataBaseHolder.SeasonEndTime = seasonEndTime[0];
                    GetSeasonFinalData();
                    break;
                // Team finalists come from SQLite. On the reload path, where _seasonLoadNext is
                // false, it raises ReloadSeasonFinalData without requesting the season list,
                // unlike the online response.
                case ServerProviderCurrentReques.GetSeasonFinalData:
                    LoadSeasonTeamsFinalistsDictionary();
                    // The player finalists come back from the season files that the response saved.
                    Singleton<ApplicationController>.Instance.DataBaseHolder.SeasonPlayersFinalists = new Dictionary<int, SeasonPlayersFinalistsData[]>();
                    foreach (int seasonId in Singleton<ApplicationController>.Instance.DataBaseHolder.SeasonTeamsFinalists.Keys)
                    {
                        // Each season id in the team dictionary needs its "Season_" file, written
                        // earlier by GetSeasonFinalDataResponse.
                        Singleton<ApplicationController>.Instance.DataBaseHolder.SeasonPlayersFinalists.Add(seasonId, JsonConvert.DeserializeObject<SeasonPlayersFinalistsData[]>(Singleton<ApplicationController>.Instance.FileManager.LoadData(ServerProvideDownloadIndicator.DataBase, "Season_" + seasonId)));
                    }
                    if (_seasonLoadNext)
                    {
                        _seasonLoadNext = false;
                        GetAllSeasonInfo();
                    }
                    else
                    {
                        Singleton<EventsHolder>.Instance.ReloadSeasonFinalData();
                    }
                    break;
                // Reads the stored season list, then tries the team rankings again.
                case ServerProviderCurrentReques.GetAllSeasonInfo:
                    Singleton<ApplicationController>.Instance.DataBaseHolder.AllSeasonsInfo = _sqliteManager.GetTableValue<AllSeasonsInfo>();
                    GetTeamRankings();
                    break;

            }
            // The check starts on an offline event while no check is running. CheckOnlineCoroutine
            // clears the guard when it ends online, so the next offline event starts it again.
            if (!_isOfflineCoroutineStart)
            {
                _isOfflineCoroutineStart = true;
                StartCoroutine("CheckOnlineCoroutine");
            }
        }

        /// <summary>
        /// Queues the current request type once. The in-memory list is refreshed from SQLite before
        /// the check and after each insert, so it matches the table.
        /// </summary>
        private void AddToPoolList()
        {
            _requestPool = _sqliteManager.GetTableValue<RequestPool>();
            // Entries are compared by request type only, so a second ChangeCountry with another
            // country does not add a row, and the latest value lives only in _newCountryId.
            if (!_requestPool.Exists(element => element.Name == _currentReques))
            {
                _sqliteManager.SetRequestPool(_currentReques);
                _requestPool = _sqliteManager.GetTableValue<RequestPool>();
            }
        }

        /// <summary>
        /// Sends a version request every 10 seconds while offline. Any successful response clears
        /// _isOffline and ends the loop, and the loop's guard with it, so the next offline event
        /// starts it again.
        /// </summary>
        private IEnumerator CheckOnlineCoroutine()
        {
            // Each round sends one probe, waits 10 seconds, and then either starts a new coroutine
            // for the next round or clears the guard.
            CheckOnline();
            yield return new WaitForSeconds(10);
            if (_isOffline)
            {
                StartCoroutine("CheckOnlineCoroutine");
            }
            else
            {
                _isOfflineCoroutineStart = false;
            }
        }

        /// <summary>
        /// Uses the version call only to see whether the server answers. The response content is
        /// ignored.
        /// </summary>
        private void CheckOnline()
        {
            _requestManager.SendRequest<BaseResponse>(CheckOnlineResponce, JsonConvert.SerializeObject(new BaseRequest(CallType.Version)));
        }

        /// <summary>
        /// Only the flag changes. The next CheckOnlineCoroutine round sees it false and ends.
        /// </summary>
        private void CheckOnlineResponce(BaseResponse data)
        {
            _isOffline = false;
        }

        /// <summary>
        /// Handles ServerErrorEvent. Of the ids listed, only 21 has an action, and every other id
        /// passes through with no effect.
        /// </summary>
        private void ServerErrorHandler(int errorId)
        {
            switch (errorId)
            {
                case 1:
                    break;
                case 2:
                    break;
                case 3:
                    break;
                case 4:
                    break;
                case 5:
                    break;
                case 6:
                    break;
                case 7:
                    break;
                case 8:
                    break;
                case 9:
                    break;
                case 10:
                    break;
                case 11:
                    break;
                case 12:
                    break;
                case 13:
                    break;
                case 14:
                    break;
                case 15:
                    break;
                case 16:
                    break;
                case 17:
                    break;
                case 18:
                    break;
                case 19:
                    break;
                case 20:
                    break;
                case 21:
                    // Signs in again with the same credential priority as Authorization. For a
                    // pending write the response goes through GetSessionId, which sends the write
                    // again; otherwise through AuthorizationResponse, so it continues into
                    // GetPlayerInfo and the load chain.
                    List<PlayerInfo> playerInfo = _sqliteManager.GetTableValue<PlayerInfo>();
                    List<Authorization> data = new List<Authorization>();
                    PlayerIdentiytData identiytData = GetPlayerIdentiytData();
                    if (!string.IsNullOrEmpty(identiytData.FacebookId))
                    {
                        data.Add(new Authorization(AuthorizationType.Facebook, identiytData.FacebookId));
                    }
                    else if (!string.IsNullOrEmpty(identiytData.MobileId))
                    {
                        data.Add(new Authorization(AuthorizationType.Mobile, identiytData.MobileId));
                    }
                    else
                    {
                        data.Add(new Authorization(AuthorizationType.Login, playerInfo[0].LoginId));
                    }

                    // The branch is chosen when the response arrives, using _currentReques at that
                    // moment, not when the request was sent.
                    Action<AuthorizationResponse> action = (AuthorizationResponse responseData) =>
                    {
                        if (_currentReques == ServerProviderCurrentReques.AddNewId || _currentReques == ServerProviderCurrentReques.ChangeCountry || _currentReques == ServerProviderCurrentReques.SetRankings)
                        {
                            GetSessionId(responseData);
                        }
                        else
                        {
                            AuthorizationResponse(responseData);
                        }
                    };
                    _requestManager.SendRequest<AuthorizationResponse>(action, JsonConvert.SerializeObject(new AuthorizationRequest(CallType.Authorization, data, false)));
                    break;
                case 22:
                    break;

            }
        }

        /// <summary>
        /// Stores the new session before the resend, because the request methods read SessionId
        /// from DataBaseHolder when they build their request.
        /// </summary>
        private void GetSessionId(AuthorizationResponse data)
        {
            Singleton<ApplicationController>.Instance.DataBaseHolder.SessionId = data.sessionId;
            ResendRequest();
        }

        /// <summary>
        /// Rebuilds the pending write from its saved arguments. Any other _currentReques value does
        /// nothing.
        /// </summary>
        private void ResendRequest()
        {
            switch (_currentReques)
            {
                case ServerProviderCurrentReques.AddNewId:
                    string facebookId = string.Empty;
                    string mobileId = string.Empty;
                    
                    // Turns _newId back into the two strings that AddNewId takes. AddNewId then
                    // builds _newId again from them.
                    if (_newId.Exists(element => element.type == AuthorizationType.Facebook.ToString()))
                    {
                        facebookId = _newId.First(element => element.type == AuthorizationType.Facebook.ToString()).name;
                    }
                    if (_newId.Exists(element => element.type == AuthorizationType.Mobile.ToString()))
                    {
                        mobileId = _newId.First(element => element.type == AuthorizationType.Mobile.ToString()).name;
                    }
                    AddNewId(facebookId, mobileId);
                    break;
                case ServerProviderCurrentReques.ChangeCountry:
                    ChangeCountry(_newCountryId);
                    break;
                case ServerProviderCurrentReques.SetRankings:
                    SetRankings(_newTeamRanking);
                    break;
            }
        }

        /// <summary>
        /// Adds up to two identities to the session. When both are empty, nothing is sent and no
        /// response event comes, though _currentReques and _newId are still reset.
        /// </summary>
        public void AddNewId(string facebookId, string mobileId)
        {
            _currentReques = ServerProviderCurrentReques.AddNewId;

            var sessionData = new AddIdRequest(CallType.AddId, Singleton<ApplicationController>.Instance.DataBaseHolder.SessionId);
            _newId = new List<Authorization>();
            if (!string.IsNullOrEmpty(facebookId))
            {
                sessionData.data.Add(new Authorization(AuthorizationType.Facebook, facebookId));
                _newId.Add(new Authorization(AuthorizationType.Facebook, facebookId));
            }
            if (!string.IsNullOrEmpty(mobileId))
            {
                sessionData.data.Add(new Authorization(AuthorizationType.Mobile, mobileId));
                _newId.Add(new Authorization(AuthorizationType.Mobile, mobileId));
            }
            if (!string.IsNullOrEmpty(facebookId) || !string.IsNullOrEmpty(mobileId))
            {
                _requestManager.SendRequest<BaseResponse>(AddNewIdResponse, JsonConvert.SerializeObject(sessionData));
            }
        }

        /// <summary>
        /// Ignores the response content. It replaces the stored identity file with one built only
        /// from _newId, so an identity not passed in this call is stored empty.
        /// </summary>
        private void AddNewIdResponse(BaseResponse data)
        {
            string facebookIdentify = string.Empty;
            string mobileIdentify = string.Empty;
            Authorization newIdentify = _newId.FirstOrDefault(element => element.type == AuthorizationType.Facebook.ToString());
            if(newIdentify != null)
            {
                facebookIdentify = newIdentify.name;
            }
            newIdentify = _newId.FirstOrDefault(element => element.type == AuthorizationType.Mobile.ToString());
            if (newIdentify != null)
            {
                mobileIdentify = newIdentify.name;
            }
            PlayerIdentiytData identiytData = new PlayerIdentiytData(mobileIdentify, facebookIdentify);
            Singleton<ApplicationController>.Instance.FileManager.SaveData(ServerProvideDownloadIndicator.DataBase, JsonConvert.SerializeObject(identiytData), "PlayerIdentiytData");

            Singleton<EventsHolder>.Instance.AddNewIdResponse(ServerProviderResponseStatus.Done);
        }

        /// <summary>
        /// Stores the country first, because the response, the offline case and ResendRequest all
        /// read it from _newCountryId.
        /// </summary>
        public void ChangeCountry(int countryId)
        {
            _currentReques = ServerProviderCurrentReques.ChangeCountry;
            _newCountryId = countryId;

            _requestManager.SendRequest<BaseResponse>(ChangeCountryResponse, JsonConvert.SerializeObject(new ChangeCountryRequest(CallType.ChangeCountry, Singleton<ApplicationController>.Instance.DataBaseHolder.SessionId, countryId)));
        }

        /// <summary>
        /// Writes the country to PlayerInfo and to PlayerInformation, reports done and then
        /// refreshes the country rankings. PlayerInformation must already be set, and GetPlayerInfo
        /// sets it only for a registered player.
        /// </summary>
        private void ChangeCountryResponse(BaseResponse data)
        {
            //Actions after response
            List<PlayerInfo> playerInfo = _sqliteManager.GetTableValue<PlayerInfo>();
            _sqliteManager.SetPlayerInfo(new PlayerInfo(playerInfo[0].Id, playerInfo[0].LoginId, _newCountryId, playerInfo[0].Ranking, playerInfo[0].LastEntrance));
            Singleton<ApplicationController>.Instance.DataBaseHolder.PlayerInformation.CountryId = _newCountryId;
            Singleton<EventsHolder>.Instance.ChangeCountryResponse(ServerProviderResponseStatus.Done);
            GetCountryRankings();
        }

        /// <summary>
        /// The list is kept in _newTeamRanking for the response, for ResendRequest and for the
        /// offline case.
        /// </summary>
        public void SetRankings(List<TeamRanking> teamRanking)
        {
            _currentReques = ServerProviderCurrentReques.SetRankings;
            _newTeamRanking = teamRanking;

            _requestManager.SendRequest<SetRankingResponse>(SetRankingsResponse, JsonConvert.SerializeObject(new SetRangingRequest(CallType.SetRankings, Singleton<ApplicationController>.Instance.DataBaseHolder.SessionId, teamRanking)));
        }

        /// <summary>
        /// With exactly one entry, the player ranking and that team's ranking are taken from the
        /// response and stored in SQLite and memory, and the loop runs once. With any other count,
        /// only the RankingsPool table is cleared. Done is reported in both cases.
        /// </summary>
        private void SetRankingsResponse(SetRankingResponse data)
        {
            if (_newTeamRanking.Count == 1)
            {
                for (int i = 0; i < _newTeamRanking.Count; i++)
                {
                    List<PlayerInfo> playerInfo = _sqliteManager.GetTableValue<PlayerInfo>();
                    _sqliteManager.SetPlayerInfo(new PlayerInfo(playerInfo[0].Id, playerInfo[0].LoginId, playerInfo[0].CountryId, data.playerRanking, playerInfo[0].LastEntrance));
                    Singleton<ApplicationController>.Instance.DataBaseHolder.PlayerInformation.Ranking = data.playerRanking;
                    _newTeamRanking[i].ranking = data.teamRanking;
                    _sqliteManager.UpdateTeamRankings(_newTeamRanking[i]);
                }
            }
            else
            {
                _sqliteManager.DestroyOldData<RankingsPool>(TableName.RankingsPool);
            }

            Singleton<EventsHolder>.Instance.SetRankingsResponse(ServerProviderResponseStatus.Done);
        }

        /// <summary>
        /// Local only, with no server call: it stores the statistic, reloads the whole table into
        /// memory and reports done. Neither OfflineHandler nor ResendRequest has a case for this
        /// step.
        /// </summary>
        public void SetPlayerStatistic(PlayerStatistic data)
        {
            _currentReques = ServerProviderCurrentReques.SetPlayerStatistic;

            _sqliteManager.SetPlayerStatistic(data);
            Singleton<ApplicationController>.Instance.DataBaseHolder.PlayerStatistic = _sqliteManager.GetTableValue<PlayerStatistic>();
            Singleton<EventsHolder>.Instance.SetPlayerStatisticResponse(ServerProviderResponseStatus.Done);
        }

        /// <summary>
        /// Reloads the season data from the end time on. Because _seasonLoadNext is false, the
        /// finalists raise ReloadSeasonFinalData, and the chain goes on with the season list and
        /// the rankings.
        /// </summary>
        public void ReloadSeasonFinalData()
        {
            _seasonLoadNext = false;
            GetSeasonEndTime();
        }

        #endregion
    }
}
