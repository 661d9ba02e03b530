/*
 * The screens the UI controller can show. Empty is 0, the value of a free slot in the screen
 * stack. The values are set on the screen identifiers, so they are kept as they are.
 */
namespace Assets.Content.Scripts.Core.UI.Screens
{
    public enum ScreenType
    {
        Empty = 0,
        Start,
        LoadingScreen,
        QuickLoadingScreen,
        LoginScreen,
        CountrySelectionScreen,
        CriticalUpdateScreen,
        NoInternetScreen,
        NewGameWarningScreen,
        SeasonCompletedScreen,
        HallOfFameScreen,
        RatingScreen,
        Options,
        Store,
        TeamSelection,
        CupSelection,
        GroupStage,
        PlayOff,
        NextMatch,
        Victory,
        Defeat,
        SecondPlace
    }
}
