/*
 * Drives the UI by switching screen root objects on and off and keeping a fixed-size history of
 * shown screen types. Initialize must run before any show call, because it creates the history
 * array. In auto-work mode Start runs it after building TestData and initializing a GameManager;
 * otherwise Start does nothing and Initialize waits for an outside call. ShowScreen hides the
 * current screen and pushes the new one, ShowScreenOnTopOfCurrentScreen pushes without hiding, and
 * CloseScreen pops and re-activates the one below. The accessor region returns either TestData
 * objects or live singletons, chosen by the same auto-work flag.
 */
using System;
using System.Collections.Generic;
using Assets.Content.Scripts.Core.UI;
using System.Linq;
using Assets.Content.Scripts.Core.UI.Screens;
using UnityEngine;
using Assets.Content.Scripts.System;
using Assets.Content.Scripts.System.ServerProvider;

namespace Assets.Content.Scripts.Core.UI
{
    public class UIController : MonoBehaviour
    {
        [SerializeField]
        private bool _isAutoWork;
        [SerializeField]
        private int _screenPoolSize = 50;
        [SerializeField]
        private List<ScreenIdentifier> _screenIdentifiers;

        /// <summary>
        /// Starts at -1 so that the first push lands at index 0.
        /// </summary>
        private int _currentScreenPoolIndex = -1; //Текущий итератор в пуле 
        private ScreenType[] _screenPool;

        private TestData _testData;

        public bool StartLoadingIsActive { get; set; }

        private void Start()
        {
            if (_isAutoWork)
            {
                _testData = new TestData();
                FindObjectOfType<GameManager>().Initialize();
                Initialize();
            }
        }
        public void Initialize()
        {
            Debug.Log(string.Format("[{0}][Initialize]Enter method", GetType()));
            //Object is being stored in the root of the hierarchy until the end of the game 
            DontDestroyOnLoad(gameObject);
            //Attachment of the camera from the scene to the UI
            SetMainCamera();
            //Screening initialization
            InitializeScreenPool();

            // In auto-work mode the season check is skipped and LoginScreen is shown. Otherwise a
            // finished season shows its screen once and the flag is cleared; if the season has not
            // ended, nothing is shown here.
            if (_isAutoWork)
            {
                ShowScreen(ScreenType.LoginScreen);
            }
            else if (Singleton<ApplicationController>.Instance.DataBaseHolder.SeasonEnd)
            {
                ShowScreen(ScreenType.SeasonCompletedScreen);
                //After the completion of the season, the logic for granting remuneration needs to verify that the season is over.
                Singleton<ApplicationController>.Instance.DataBaseHolder.SeasonEnd = false;
            }

            // Subscribed only after the history array exists, so these handlers can push screens.
            Singleton<EventsHolder>.Instance.ShowDownloadPanelEvent += ShowDownLoadPanel;
            Singleton<EventsHolder>.Instance.UpdateServerDataEvent += OnUpdateServerData;
            Singleton<EventsHolder>.Instance.ShowCriticalPanelEvent += ShowCriticalUpdatePanel;
        }

        private void ShowDownLoadPanel()
        {
            ShowScreen(ScreenType.LoadingScreen);
        }
        private void ShowCriticalUpdatePanel()
        {
            ShowScreen(ScreenType.CriticalUpdateScreen);
        }

        /// <summary>
        /// Only the Start status has an effect. The quick loading screen goes over the current one
        /// without hiding it, and StartLoadingIsActive becomes true.
        /// </summary>
        private void OnUpdateServerData(ServerDataUpdateStatus updateStatus)
        {
            if (updateStatus != ServerDataUpdateStatus.Start)
            {
                return;
            }
            ShowScreenOnTopOfCurrentScreen(ScreenType.QuickLoadingScreen);
            if (!StartLoadingIsActive)
            {
                StartLoadingIsActive = true;
            }
        }

        public void ShowScreen(ScreenType screenType)
        {
            //Before opening the new screen we will deactivate previous screen
            if (PoolIsEmpty() == false)
            {
                DeactivateCurrentScreen();
            }

            ActivateScreen(screenType);
            AddScreenToPool(screenType);
        }
        public void ShowScreenOnTopOfCurrentScreen(ScreenType screenType)
        {
            ActivateScreen(screenType);
            AddScreenToPool(screenType);
        }
        /// <summary>
        /// Records the screen in the history and hides the current one, but never activates the new
        /// one. A later CloseScreen still returns to the screen below as if it had been shown.
        /// </summary>
        public void SimulateShowScreen(ScreenType screenType)
        {
            if (PoolIsEmpty() == false)
            {
                DeactivateCurrentScreen();
            }
            AddScreenToPool(screenType);
        }
        public void CloseScreen()
        {
            // Trace with history A, B at index 1: B is hidden, slot 1 is cleared, the index moves
            // to 0 and A is activated again. At index 0 the slot is kept, so closing the bottom
            // screen hides it and shows it again.
            DeactivateCurrentScreen();

            DeleteCurrentScreenFromPool();

            ShowLastScreen();
        }

        private void SetMainCamera()
        {
            Camera mainCamera = Camera.main;
            if (mainCamera != null)
            {
                // Assumes a Canvas on this object; with no main camera the canvas keeps its
                // current world camera and an error is logged.
                Canvas canvas = gameObject.GetComponent<Canvas>();
                canvas.worldCamera = mainCamera;
            }
            else
            {
                Debug.LogError(string.Format("[{0}][Initialize]mainCamera is null", GetType()));
            }
        }
        private ScreenIdentifier GetScreenIdentifierByScreenType(ScreenType screenType)
        {
            // Returns the first entry with that type, so any later duplicate entries are never
            // used.
            return _screenIdentifiers.Find(v => v.ScreenType == screenType);
        }

        #region Pool managment

        private void InitializeScreenPool()
        {
            _screenPool = new ScreenType[_screenPoolSize];
        }

        private void AddScreenToPool(ScreenType screenType)
        {
            IncrementPoolIndex();

            _screenPool[_currentScreenPoolIndex] = screenType;
        }

        private bool PoolContains(ScreenType screenType)
        {
            return _screenPool.Contains(screenType);
        }

        private bool PoolIsEmpty()
        {
            return _screenPool[0] == ScreenType.Empty;
        }

        private void DeleteCurrentScreenFromPool()
        {
            // The bottom entry is never removed, so CloseScreen still has a screen to show after
            // the first push.
            if (_currentScreenPoolIndex == 0)
            {
                return;
            }
            _screenPool[_currentScreenPoolIndex] = ScreenType.Empty;
            DecrementPoolIndex();
        }

        private void IncrementPoolIndex()
        {
            // Example with size 50: the 50th push lands at index 49. The 51st push clears the
            // whole array and writes at index 0, so all earlier history is lost.
            _currentScreenPoolIndex++;

            if (_currentScreenPoolIndex <= _screenPoolSize - 1)
            {
                return;
            }

            ClearPool();

            _currentScreenPoolIndex = 0;
        }

        private void DecrementPoolIndex()
        {
            _currentScreenPoolIndex--;
        }

        private void ClearPool()
        {
            InitializeScreenPool();
        }

        /// <summary>
        /// This method uses after closing the screen 
        /// </summary>
        private void ShowLastScreen()
        {
            // Activates whatever the index now points at, which runs that screen's Initialize
            // again.
            ActivateScreen(_screenPool[_currentScreenPoolIndex]);
        }
        #endregion

        #region Screens activity
        private void ActivateScreen(ScreenType screenType)
        {
            GameObject screenObject = GetScreenIdentifierByScreenType(screenType).ScreenRootGameObject;

            screenObject.SetActive(true);

            // Runs on every activation, including returns through CloseScreen, so a screen's setup
            // repeats each time it appears.
            screenObject.GetComponent<IScreen>().Initialize();
        }
        private void DeactivateCurrentScreen()
        {
            // Reads the slot at the current index, so at least one push must come before this
            // call.
            ScreenType screenType = _screenPool[_currentScreenPoolIndex];

            GameObject screeenObject = GetScreenIdentifierByScreenType(screenType).ScreenRootGameObject;
            //Deactivate Screen
            screeenObject.SetActive(false);
        }
        #endregion           

        #region for teststs
        /// <summary>
        /// Each accessor here returns the matching TestData object when _isAutoWork is set, and the
        /// live application object otherwise.
        /// </summary>
        public DataBaseHolder GetData
        {
            get
            {
                if (_isAutoWork)
                {
                    return _testData.DataBaseHolder;
                }
                else
                {
                    return Singleton<ApplicationController>.Instance.DataBaseHolder;
                }
            }
        }

        public Cup GetCup
        {
            get
            {
                if (_isAutoWork)
                {
                    return _testData.Cup;
                }
                else
                {
                    return Cup.Instance;
                }
            }
        }

        public ContentProvider GetContentProvider
        {
            get
            {
                if (_isAutoWork)
                {
                    return _testData.ContentProvider;
                }
                else
                {
                    return Singleton<ApplicationController>.Instance.ContentProvider;
                }
            }
        }

        public PlayerStatistics GetPlayerStatistics
        {
            get
            {
                if (_isAutoWork)
                {
                    return _testData.PlayerStatistics;
                }
                else
                {
                    return PlayerStatisticsHandler.PlayerStatistics;
                }
            }
        }

        /// <summary>
        /// In auto-work mode tournamentType is ignored and the single test feature set is returned.
        /// </summary>
        public CupFeatures GetCupFeatures(Tournament tournamentType)
        {
            if (_isAutoWork)
            {
                return _testData.CupFeatures;
            }
            else
            {
                return TournamentsStorage.GetCupFeatures(tournamentType);
            }
        }

        public GameManager GetGameManager
        {
            get
            {
                if (_isAutoWork)
                {
                    return _testData.GameManager;
                }
                else
                {
                    return GameManager.Instance;
                }
            }
        }

        /// <summary>
        /// This accessor and MatchLogic ignore _isAutoWork and return the live instances even in
        /// auto-work mode.
        /// </summary>
        public IServerProviderSystemLogick GetServerProviderSystemLogick
        {
            get
            {
                return Singleton<ApplicationController>.Instance.ServerProviderSystemLogick;
            }
        }

        public MatchLogic MatchLogic
        {
            get
            {
                return MatchLogic.Instance;
            }
        }

        public bool IsAutoWork
        {
            get
            {
                return _isAutoWork;
            }
        }
        #endregion
    }
}
