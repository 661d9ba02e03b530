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
            new GameObject("TournamentsStorage", typeof(TournamentsStorage));
            new GameObject("Cup", typeof(Cup));
            new GameObject("UIInputHandler", typeof(UIInputHandler));
            new GameObject("Store", typeof(Store));
            new GameObject("UISoundHandler", typeof(UISoundHandler));
            new GameObject("OldUIController", typeof(OldUIController));
            new GameObject("CompetitionActivator", typeof(CompetitionActivator));
        }
    }
}
