/*
 * Boots the game in two phases and then holds the created components for the rest of the app.
 * Awake builds the file manager, database holder, level loader, UI controller and server provider,
 * and stops if any is missing. Otherwise it initializes them in order, loads the menu and starts
 * the server provider. When the server provider reports it is ready,
 * ServerProviderInitializeComplite builds content, ads, analytics, purchases, Play Games sign-in,
 * the season timer and the game manager, starts some of them and shows the start and login
 * screens. The properties expose these objects read-only, and the server provider is offered under
 * two interfaces.
 */
using Assets.Content.Scripts.Core.UI;
using Assets.Content.Scripts.System.ServerProvider;
using Assets.Content.Scripts.System.ServerProvider.FileManager;
using UnityEngine;

namespace Assets.Content.Scripts.System
{
    public class ApplicationController : Singleton<ApplicationController>
    {
        [SerializeField] private bool _testGameScene = false;
        [SerializeField] private bool _dev;
        [SerializeField] private bool _isSocketUsed = false;
        /// <summary>
        /// Of the prefabs, only _uiControllerPrefab may be left null: Initialize then skips it, and
        /// CheckErrors reports the missing UI controller instead.
        /// </summary>
        [SerializeField] private GameObject _uiControllerPrefab;
        [SerializeField] private AdMob _adMobPrefab;
        [SerializeField] private GoogleAnalyticsV4 _googleAnalyticsPrefab;
        [SerializeField] private UnityIAP _unityIAPPrefab;
        [SerializeField] private LevelLoader _levelLoaderPrefab;
        [SerializeField] private PlayGamesConnector _playGamesConnectorPrefab;
        [SerializeField] private GameManager _gameManagerPrefab;
        [SerializeField] private int _buildVersion = 0;
        /// <summary>
        /// _languages only matters when _debugLocalization is set, and its Default value then falls
        /// back to English rather than to the system language.
        /// </summary>
        [SerializeField] private bool _debugLocalization = false;
        [SerializeField] private LanguagesEnum _languages = LanguagesEnum.Default;
        /// <summary>
        /// Stays empty until Initialize runs in Awake, so Language read before that returns
        /// string.Empty.
        /// </summary>
        private string _language = string.Empty;

        private UIController _uiController;
        private AdMob _adMob;
        private GoogleAnalyticsV4 _googleAnalyticsV4;
        private UnityIAP _unityIap;
        private LevelLoader _levelLoader;
        private PlayGamesConnector _playGamesConnector;
        private GameManager _gameManager;


        private ServerProviderMainController _serverProvider;
        private DataBaseHolder _dataBaseHolder;
        private ContentProvider _contentProvider;
        private FileManager _fileManager;
        private SeasonTimer _seasonTimer;

        /// <summary>
        /// Static, so the value is shared by every instance and survives scene loads; this class
        /// never sets it itself.
        /// </summary>
        private static bool _isGame = false;
        private bool _error;

        public bool TestGameScene { get { return _testGameScene; } }
        public bool Dev { get { return _dev; } } 
        public UIController UiController { get { return _uiController; } }
        public DataBaseHolder DataBaseHolder { get { return _dataBaseHolder; } }
        /// <summary>
        /// Both properties return the same _serverProvider object, split by interface so callers
        /// see only the game-side or only the system-side calls.
        /// </summary>
        public IServerProviderGameLogick ServerProvider { get { return _serverProvider; } }
        public IServerProviderSystemLogick ServerProviderSystemLogick { get { return _serverProvider; } }
        public ContentProvider ContentProvider { get { return _contentProvider; } }
        public FileManager FileManager { get { return _fileManager; } }
        public SeasonTimer SeasonTimer { get { return _seasonTimer; } }
        public GameManager GameManager { get { return _gameManager; } }
        public static bool IsGame { get { return _isGame; } set { _isGame = value; } }
        public string Language { get { return _language; } }
        public int BuildVersion { get { return _buildVersion; } }

        /// <summary>
        /// DontDestroyOnLoad must come first so that the scene load started by LoadMenu doesn't
        /// destroy this object.
        /// </summary>
        private void Awake()
        {
            DontDestroyOnLoad(gameObject);

            Initialize();

            // When any core component is missing, nothing is initialized or subscribed, the menu
            // is never loaded, and only the logged errors remain.
            if (!CheckErrors())
            {
                _dataBaseHolder.Initialize();
                _levelLoader.Initialize();
                _levelLoader.LoadMenu();
                _uiController.Initialize();
                // Subscribing before _serverProvider.Initialize means the handler is attached even
                // if the provider raises completion during that call.
                EventsHolder.Instance.ServerProviderInitializeCompliteEvent += ServerProviderInitializeComplite;
                _serverProvider.Initialize();
            }
        }

        /// <summary>
        /// The subscription is never removed, so every raise of the event reruns this method. The
        /// null guards in InitializeGameLogickObjects stop duplicate objects from being created,
        /// but the Initialize calls and screen changes run again.
        /// </summary>
        private void ServerProviderInitializeComplite()
        {
            InitializeGameLogickObjects();

            if (!CheckGameLogickInitializeErrors())
            {
                _playGamesConnector.Initialize();
                _seasonTimer.Initialize();
                _gameManager.Initialize();
                _uiController.SimulateShowScreen(Core.UI.Screens.ScreenType.Start);
                _uiController.ShowScreen(Core.UI.Screens.ScreenType.LoginScreen);
            }

            // Runs even when the game-logic check failed. The flag is cleared after the screen is
            // shown, so it appears once; with SeasonEnd true but zero finalists nothing is shown
            // and the flag stays set.
            if (DataBaseHolder.SeasonEnd && DataBaseHolder.SeasonPlayersFinalists.Count != 0)
            {
                _uiController.ShowScreen(Core.UI.Screens.ScreenType.SeasonCompletedScreen);
                DataBaseHolder.SeasonEnd = false;
            }
        }

        /// <summary>
        /// Picks the language, then creates each core component only if its field is still null.
        /// Example: with _debugLocalization off on a device set to German, _language becomes
        /// "German"; with it on and _languages left at Default, it becomes "English".
        /// </summary>
        private void Initialize()
        {
            if (!_debugLocalization)
            {
                _language = Application.systemLanguage.ToString();
            }
            else if (_languages != LanguagesEnum.Default)
            {
                _language = _languages.ToString();
            }
            else
            {
                _language = LanguagesEnum.English.ToString();
            }

            Debug.Log(string.Format("[{0}][Initialize]_language: {1}", GetType().Name, _language));


            if (_fileManager == null)
            {
                // FileManager, DataBaseHolder and the server provider are built as new GameObjects
                // with the component added, while the level loader and UI come from prefabs.
                _fileManager = new GameObject("FileManager", typeof (FileManager)).GetComponent<FileManager>();
            }

            if (_dataBaseHolder == null)
            {
                _dataBaseHolder = new GameObject("DataBaseHolder", typeof (DataBaseHolder)).GetComponent<DataBaseHolder>();
            }

            if (_levelLoader == null)
            {
                // GetComponent returns null if the prefab lacks the component, and CheckErrors
                // then reports it.
                _levelLoader = Instantiate(_levelLoaderPrefab).GetComponent<LevelLoader>();
            }

            if (_uiController == null && _uiControllerPrefab != null)
            {
                _uiController = Instantiate(_uiControllerPrefab).GetComponent<UIController>();
            }

            if (_serverProvider == null)
            {
                _serverProvider = new GameObject("ServerProviderMainController", typeof (ServerProviderMainController)).GetComponent<ServerProviderMainController>();
            }
        }

        /// <summary>
        /// Uses the same create-if-null pattern as Initialize for the second phase: ads, analytics
        /// and purchases come from prefabs, and the rest are new GameObjects.
        /// </summary>
        private void InitializeGameLogickObjects()
        {
            if (_contentProvider == null)
            {
                _contentProvider = new GameObject("ContentProvider", typeof (ContentProvider)).GetComponent<ContentProvider>();
            }

            if (_adMob == null)
            {
                _adMob = Instantiate(_adMobPrefab).GetComponent<AdMob>();
            }

            if (_googleAnalyticsV4 == null)
            {
                _googleAnalyticsV4 = Instantiate(_googleAnalyticsPrefab).GetComponent<GoogleAnalyticsV4>();
            }

            if (_unityIap == null)
            {
                _unityIap = Instantiate(_unityIAPPrefab).GetComponent<UnityIAP>();
            }


            if (_playGamesConnector == null)
            {
                _playGamesConnector = new GameObject("PlayGamesConnector", typeof (PlayGamesConnector)).GetComponent<PlayGamesConnector>();
            }


            if (_seasonTimer == null)
            {
                _seasonTimer = new GameObject("SeasonTimer", typeof(SeasonTimer)).GetComponent<SeasonTimer>();
            }

            if (_gameManager == null)
            {
                _gameManager = new GameObject("GameManager", typeof (GameManager)).GetComponent<GameManager>();
            }
        }

        /// <summary>
        /// Returns true when anything is missing. Every field is checked rather than stopping at
        /// the first gap, so one run logs all the missing components.
        /// </summary>
        private bool CheckErrors()
        {
            var error = false;

            if (_fileManager == null)
            {
                Debug.LogError(string.Format("[{0}][CheckErrors]ERROR: _fileManager is empty!", GetType().Name));
                error = true;
            }

            if (_dataBaseHolder == null)
            {
                Debug.LogError(string.Format("[{0}][CheckErrors]ERROR: _dataBaseHolder is empty!", GetType().Name));
                error = true;
            }

            if (_levelLoader == null)
            {
                Debug.LogError(string.Format("[{0}][CheckErrors]ERROR: _levelLoader is empty!", GetType().Name));
                error = true;
            }

            if (_uiController == null)
            {
                Debug.LogError(string.Format("[{0}][CheckErrors]ERROR: _uiController is empty!", GetType().Name));
                error = true;
            }

            if (_serverProvider == null)
            {
                Debug.LogError(string.Format("[{0}][CheckErrors]ERROR: _serverProvider is empty!", GetType().Name));
                error = true;
            }

            return error;
        }

        /// <summary>
        /// Runs the same all-fields check for the second phase; its log lines still carry the
        /// CheckErrors tag.
        /// </summary>
        private bool CheckGameLogickInitializeErrors()
        {
            var error = false;

            if (_contentProvider == null)
            {
                Debug.LogError(string.Format("[{0}][CheckErrors]ERROR: _contentProvider is empty!", GetType().Name));
                error = true;
            }

            if (_adMob == null)
            {
                Debug.LogError(string.Format("[{0}][CheckErrors]ERROR: _adMob is empty!", GetType().Name));
                error = true;
            }

            if (_googleAnalyticsV4 == null)
            {
                Debug.LogError(string.Format("[{0}][CheckErrors]ERROR: _googleAnalyticsV4 is empty!", GetType().Name));
                error = true;
            }

            if (_unityIap == null)
            {
                Debug.LogError(string.Format("[{0}][CheckErrors]ERROR: _unityIap is empty!", GetType().Name));
                error = true;
            }

            if (_playGamesConnector == null)
            {
                Debug.LogError(string.Format("[{0}][CheckErrors]ERROR: _playGamesConnector is empty!", GetType().Name));
                error = true;
            }

            if (_seasonTimer == null)
            {
                Debug.LogError(string.Format("[{0}][CheckErrors]ERROR: _seasonTimer is empty!", GetType().Name));
                error = true;
            }

            if (_gameManager == null)
            {
                Debug.LogError(string.Format("[{0}][CheckErrors]ERROR: _gameManager is empty!", GetType().Name));
                error = true;
            }

            return error;
        }
    }
}
