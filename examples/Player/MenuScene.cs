/*
 * The menu scene: the cup, its tournaments and the objects the menu buttons talk to.
 */
using UnityEngine;

namespace Player
{
    public static class MenuScene
    {
        public static void Build()
        {
            new GameObject("Main Camera", typeof(Camera));
            new GameObject("AudioManager", typeof(AudioManager));
            var tournaments = new GameObject("TournamentsStorage", typeof(TournamentsStorage));
            Fields.Set(tournaments.GetComponent<TournamentsStorage>(), "_tournamentViews", TournamentRows.Views());
            new GameObject("Cup", typeof(Cup));
            new GameObject("UIInputHandler", typeof(UIInputHandler));
            MenuShop.Build();
            new GameObject("UISoundHandler", typeof(UISoundHandler));
            new GameObject("OldUIController", typeof(OldUIController));
            new GameObject("CompetitionActivator", typeof(CompetitionActivator));
        }
    }
}
