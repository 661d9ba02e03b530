/*
 * The typed commands that several player runs share: from a new start to the first match of a
 * new cup, with the shot tutorial finished.
 */
namespace Tests.Support
{
    public static class Journey
    {
        public static readonly string[] ToFirstMatch =
        {
            "wait 3", "click LoginScreen.Close", "click StartScreen.OnStartButtonClicked", "wait 1",
            "press _startPlayOffButton", "wait 1", "click NextMatchScreen.OnPlayMatchButtonClicked", "wait 1",
            "click UIInputHandler.OnShotTutorialFinished"
        };
    }
}
