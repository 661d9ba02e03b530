/*
 * The scenes of the game, made by the builders registered here: the boot scene with the
 * ApplicationController and its prefabs, the menu scene and the game scene that LevelLoader loads,
 * and the auto-work scene, where the UI runs on TestData without the server.
 * A builder makes the objects a scene holds and sets by name only what a blank cannot give.
 */
using System;
using System.Collections.Generic;
using Assets.Content.Scripts.Core.UI;
using Assets.Content.Scripts.Core.UI.Screens;
using Assets.Content.Scripts.Core.UI.Screens.CountrySelection;
using Assets.Content.Scripts.Core.UI.Screens.CriticalUpdate;
using Assets.Content.Scripts.Core.UI.Screens.Cup.CupSelection;
using Assets.Content.Scripts.Core.UI.Screens.Cup.GroupStage;
using Assets.Content.Scripts.Core.UI.Screens.Cup.PlayOff;
using Assets.Content.Scripts.Core.UI.Screens.HallOfFame;
using Assets.Content.Scripts.Core.UI.Screens.Loading;
using Assets.Content.Scripts.Core.UI.Screens.Login;
using Assets.Content.Scripts.Core.UI.Screens.Matches.NextMatch;
using Assets.Content.Scripts.Core.UI.Screens.NoInternet;
using Assets.Content.Scripts.Core.UI.Screens.Options;
using Assets.Content.Scripts.Core.UI.Screens.QuickLoading;
using Assets.Content.Scripts.Core.UI.Screens.Rating;
using Assets.Content.Scripts.Core.UI.Screens.SeasonCompletedScreen;
using Assets.Content.Scripts.Core.UI.Screens.Start;
using Assets.Content.Scripts.Core.UI.Screens.Store;
using Assets.Content.Scripts.Core.UI.Screens.TeamSelection;
using Assets.Content.Scripts.Core.UI.Screens.TournamentResult.Defeat;
using Assets.Content.Scripts.Core.UI.Screens.TournamentResult.SecondPlace;
using Assets.Content.Scripts.Core.UI.Screens.TournamentResult.Victory;
using Assets.Content.Scripts.Core.UI.Screens.Warning;
using Assets.Content.Scripts.System;
using UnityEngine;

namespace Player
{
    public static class Scenes
    {
        public const string Boot = "Boot";
        public const string Menu = "Menu";
        public const string Game = "Game";
        public const string AutoWork = "AutoWork";

        /// <summary>
        /// The screen each ScreenType shows, one child of the UI prefab each.
        /// </summary>
        private static readonly Dictionary<ScreenType, Type> ScreenComponents = new Dictionary<ScreenType, Type>
        {
            { ScreenType.Start, typeof(StartScreen) },
            { ScreenType.LoadingScreen, typeof(LoadingScreen) },
            { ScreenType.QuickLoadingScreen, typeof(QuickLoadingScreen) },
            { ScreenType.LoginScreen, typeof(LoginScreen) },
            { ScreenType.CountrySelectionScreen, typeof(CountrySelectionScreen) },
            { ScreenType.CriticalUpdateScreen, typeof(CriticalUpdateScreen) },
            { ScreenType.NoInternetScreen, typeof(NoInternetScreen) },
            { ScreenType.NewGameWarningScreen, typeof(NewLeageWarningScreen) },
            { ScreenType.SeasonCompletedScreen, typeof(SeasonCompletedScreen) },
            { ScreenType.HallOfFameScreen, typeof(HallOfFameScreen) },
            { ScreenType.RatingScreen, typeof(RatingScreen) },
            { ScreenType.Options, typeof(OptionsScreen) },
            { ScreenType.Store, typeof(StoreScreen) },
            { ScreenType.TeamSelection, typeof(TeamSelection) },
            { ScreenType.CupSelection, typeof(CupSelectionScreen) },
            { ScreenType.GroupStage, typeof(GroupStageScreen) },
            { ScreenType.PlayOff, typeof(PlayOffScreen) },
            { ScreenType.NextMatch, typeof(NextMatchScreen) },
            { ScreenType.Victory, typeof(VictoryScreen) },
            { ScreenType.Defeat, typeof(DefeatScreen) },
            { ScreenType.SecondPlace, typeof(SecondPlaceScreen) },
        };

        public static void Register()
        {
            EngineHost.RegisterScene(Boot, BuildBoot);
            EngineHost.RegisterScene(Menu, MenuScene.Build);
            EngineHost.RegisterScene(Game, GameScene.Build);
            EngineHost.RegisterScene(AutoWork, BuildAutoWork);
        }

        /// <summary>
        /// The boot scene: a camera and one object with ApplicationController, whose Awake runs
        /// once its prefab fields are set.
        /// </summary>
        private static void BuildBoot()
        {
            new GameObject("Main Camera", typeof(Camera));
            var boot = new GameObject("ApplicationController");
            boot.SetActive(false);
            var application = boot.AddComponent<ApplicationController>();
            Fields.Set(application, "_uiControllerPrefab", BuildUserInterfacePrefab());
            var adMob = (AdMob)Fields.Get(application, "_adMobPrefab");
            adMob.noAds = Resources.Load<ShopItem>("IAP/no_ads");
            // An interstitial every second game over, once enough matches are played.
            adMob.autoGameOver = true;
            adMob.gameOversToShow = 2;
            boot.SetActive(true);
        }

        /// <summary>
        /// The auto-work scene: the UI with auto work on, the camera and the objects its screens
        /// call, without ApplicationController.
        /// </summary>
        private static void BuildAutoWork()
        {
            new GameObject("Main Camera", typeof(Camera));
            new GameObject("UIInputHandler", typeof(UIInputHandler));
            new GameObject("Cup", typeof(Cup));
            new GameObject("GameManager", typeof(GameManager));
            GameObject prefab = BuildUserInterfacePrefab();
            Fields.Set(prefab.GetComponent<UIController>(), "_isAutoWork", true);
            UnityEngine.Object.Instantiate(prefab);
        }

        /// <summary>
        /// The UI prefab: UIController with its Canvas and one inactive child per screen type.
        /// </summary>
        private static GameObject BuildUserInterfacePrefab()
        {
            GameObject prefab = EngineHost.CreatePrefab("UIController");
            prefab.AddComponent<Canvas>();
            var controller = prefab.AddComponent<UIController>();
            var identifiers = new List<ScreenIdentifier>();
            foreach (KeyValuePair<ScreenType, Type> screen in ScreenComponents)
            {
                GameObject root = EngineHost.CreatePrefab(screen.Key.ToString());
                root.transform.SetParent(prefab.transform);
                root.SetActive(false);
                ScreenData.Fill(root.AddComponent(screen.Value));
                var identifier = new ScreenIdentifier();
                Fields.Set(identifier, "_screenType", screen.Key);
                Fields.Set(identifier, "_screenRootGameObject", root);
                identifiers.Add(identifier);
            }
            Fields.Set(controller, "_screenIdentifiers", identifiers);
            return prefab;
        }
    }
}
