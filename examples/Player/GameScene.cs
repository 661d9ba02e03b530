/*
 * The game scene: the match and the kit's objects. MatchLogic's object is also the in-match
 * interface (it carries the HUD screen): the HUD, the result view, the tutorial, the match ball,
 * the pause, quit and restart screens are its children, hidden until the match shows them. The
 * builder sets only what a blank cannot give: where the views' parts hang, which of them start
 * hidden, the result titles, the pawns' roles and the number of wall pawns and shot marks.
 */
using System;
using System.Reflection;
using Assets.Content.Scripts.Core.Match;
using Assets.Content.Scripts.Core.Pawn;
using Assets.Content.Scripts.Core.UI.Screens.HUDScreen;
using Assets.Content.Scripts.System;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Player
{
    public static class GameScene
    {
        private const int WallPawnsCount = 4;

        public static void Build()
        {
            new GameObject("Main Camera", typeof(Camera));
            new GameObject("UIInputHandler", typeof(UIInputHandler));
            BuildKit();
            new GameObject("StadiumFlags", typeof(StadiumFlags));
            BuildMatch();
        }

        /// <summary>
        /// The kit's objects; the ball carries the game's Ball, which the kicker turns around.
        /// </summary>
        private static void BuildKit()
        {
            var shoot = new GameObject("Shoot").AddComponent<Shoot>();
            shoot._ball.AddComponent<Ball>();
            new GameObject("ShootAI", typeof(ShootAI));
            new GameObject("GoalDetermine", typeof(GoalDetermine));
            new GameObject("Wall", typeof(Wall));
            new GameObject("GoalKeeper", typeof(GoalKeeper), typeof(GoalKeeperHorizontalFly), typeof(GoalKeeperLevel));
            new GameObject("CameraManager", typeof(CameraManager));
            new GameObject("SlowMotion", typeof(SlowMotion));
            new GameObject("SwitchCamera", typeof(SwitchCamera));
        }

        private static void BuildMatch()
        {
            var match = new GameObject("MatchLogic");
            match.SetActive(false);
            var hud = match.AddComponent<HUDScreen>();
            var blankController = (Component)Fields.Get(hud, "_uiController");
            Object.Destroy(blankController.gameObject);
            Fields.Set(hud, "_uiController", Singleton<ApplicationController>.Instance.UiController);
            var logic = match.AddComponent<MatchLogic>();

            var inMatchView = Fields.Get(logic, "_inMatchView");
            ScreenData.Sized(logic, "_wallPawns", WallPawnsCount);
            Sized(inMatchView, "_userTeamShots", match, MatchLogic.TurnsPerMatch);
            Sized(inMatchView, "_aiTeamShots", match, MatchLogic.TurnsPerMatch);
            MoveUnder(inMatchView, (GameObject)Fields.Get(inMatchView, "_menuCanvas"));

            var resultView = Fields.Get(logic, "_inMatchResultView");
            var resultScreen = (GameObject)Fields.Get(resultView, "_resultScreen");
            MoveUnder(resultView, resultScreen);
            MoveUnder(Fields.Get(resultView, "_ratingBarView"), resultScreen);
            ((Text)Fields.Get(resultView, "_resultTitle")).text = "VICTORY";
            ((Text)Fields.Get(resultView, "_drawTitle")).text = "DRAW";
            ((Text)Fields.Get(resultView, "_loseTitle")).text = "DEFEAT";

            var tutorialView = Fields.Get(logic, "_tutorialView");
            Hide(tutorialView, "_shotExample");
            Hide(tutorialView, "_goalkeeperControls");
            TutorialLabels.Fill(tutorialView);
            Hide(logic, "_restartMatchScreen");
            Hide(logic, "_matchBallScreen");
            Hide(logic, "_pauseScreen");
            Hide(logic, "_quitScreen");
            Hide(logic, "_afterMatchCamera");
            Hide(logic, "_afterMatchPlayer");

            foreach (PawnAnimatorControllerManager pawn in (PawnAnimatorControllerManager[])Fields.Get(logic, "_wallPawns"))
            {
                Fields.Set(pawn, "_pawnRole", PawnRole.WallDefender);
            }
            match.SetActive(true);
        }

        /// <summary>
        /// Sizes an array of a plain view class, its elements children of the given object.
        /// </summary>
        private static void Sized(object view, string name, GameObject owner, int count)
        {
            Type elementType = Fields.Type(view, name).GetElementType();
            Array array = Array.CreateInstance(elementType, count);
            for (int i = 0; i < count; i++)
            {
                var child = new GameObject(name + i);
                child.transform.SetParent(owner.transform);
                array.SetValue(child.AddComponent(elementType), i);
            }
            Fields.Set(view, name, array);
        }

        /// <summary>
        /// Hangs the parts of a plain view class (blanks made beside it) under the view's panel.
        /// </summary>
        private static void MoveUnder(object view, GameObject panel)
        {
            foreach (FieldInfo field in view.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public))
            {
                object value = field.GetValue(view);
                var parts = value as Component[] ?? new[] { value as Component };
                foreach (Component part in parts)
                {
                    if (part != null)
                    {
                        part.transform.SetParent(panel.transform);
                    }
                }
                var gameObject = value as GameObject;
                if (gameObject != null && gameObject != panel)
                {
                    gameObject.transform.SetParent(panel.transform);
                }
            }
        }

        private static void Hide(object owner, string name)
        {
            object value = Fields.Get(owner, name);
            var gameObject = value as GameObject ?? ((Component)value).gameObject;
            gameObject.SetActive(false);
        }
    }
}
