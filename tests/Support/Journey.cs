/*
 * The typed commands that several player runs share: from a new start to the first match of a
 * new cup, with the shot tutorial finished; the shots and the rounds of a match; a whole match.
 */
using System.Collections.Generic;
using System.Linq;

namespace Tests.Support
{
    public static class Journey
    {
        public const string Goal = "click Shoot.Swipe 1 0.9";
        public const string Miss = "click Shoot.Swipe 5 0.9";

        public static readonly string[] ToFirstMatch =
        {
            "wait 3", "click LoginScreen.Close", "click StartScreen.OnStartButtonClicked", "wait 1",
            "press _startPlayOffButton", "wait 1", "click NextMatchScreen.OnPlayMatchButtonClicked", "wait 1",
            "click UIInputHandler.OnShotTutorialFinished"
        };

        /// <summary>
        /// The first round: the user's shot, then the goalkeeper tutorial before the opponent's shot.
        /// </summary>
        public static string[] FirstRound(string shot)
        {
            return new[] { shot, "wait 4", "click UIInputHandler.OnGoalkeeperTutorialFinished", "wait 6" };
        }

        /// <summary>
        /// Rounds without a dive: the user's shot, then the opponent's shot on its aim.
        /// </summary>
        public static IEnumerable<string> Rounds(string shot, int count)
        {
            return Enumerable.Repeat(new[] { shot, "wait 9" }, count).SelectMany(round => round);
        }

        /// <summary>
        /// The first match from its shot tutorial on: the opponent's aim and three rounds, enough
        /// for 3-0 or 0-3.
        /// </summary>
        public static IEnumerable<string> FirstMatch(string shot, string aim = "5 0.5")
        {
            return new[] { "click ShootAI.AimAt " + aim }.Concat(FirstRound(shot)).Concat(Rounds(shot, 2));
        }

        /// <summary>
        /// From the button that leads to the next match: the opponent's aim, three rounds (enough
        /// for 3-0 or 0-3), then back to the menu.
        /// </summary>
        public static IEnumerable<string> PlayedMatch(string shot, string toNextMatch, string aim = "5 0.5")
        {
            return new[] { toNextMatch, "wait 1", "click NextMatchScreen.OnPlayMatchButtonClicked", "wait 1", "click ShootAI.AimAt " + aim }
                .Concat(Rounds(shot, 3))
                .Concat(new[] { "click UIInputHandler.OnBackToMenuButtonClicked", "wait 2" });
        }
    }
}
