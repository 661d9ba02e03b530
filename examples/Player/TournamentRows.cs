/*
 * The tournaments of the cup selection, the views of the menu's TournamentsStorage: one row per
 * tournament under the CupSelection screen, with its title, result icon, reward, play and unlock
 * buttons, and a locked panel that shows the price. The screen lives as long as the UI, so the
 * rows are made under it at the first menu load and handed to every later one.
 */
using System.Collections.Generic;
using Assets.Content.Scripts.Core.UI.Screens;
using Assets.Content.Scripts.System;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    public static class TournamentRows
    {
        private const int TournamentsCount = 7;

        private static TournamentView[] _views;

        public static TournamentView[] Views()
        {
            if (_views == null)
            {
                Transform screen = CupSelectionScreen();
                _views = new TournamentView[TournamentsCount];
                for (int i = 0; i < TournamentsCount; i++)
                {
                    _views[i] = Row(Child(screen, "Tournament" + i).transform);
                }
            }
            return _views;
        }

        private static TournamentView Row(Transform row)
        {
            var view = new TournamentView();
            Fields.Set(view, "_title", Child(row, "_title").AddComponent<Text>());
            Fields.Set(view, "_resultIcon", Child(row, "_resultIcon").AddComponent<Image>());
            Fields.Set(view, "_reward", Child(row, "_reward").AddComponent<Text>());
            GameObject lockedPanel = Child(row, "_lockedPanel");
            Fields.Set(view, "_lockedPanel", lockedPanel);
            Fields.Set(view, "_priceToUnlock", Child(lockedPanel.transform, "_priceToUnlock").AddComponent<Text>());
            Fields.Set(view, "_playButton", Child(row, "_playButton").AddComponent<Button>());
            Fields.Set(view, "_unlockButton", Child(row, "_unlockButton").AddComponent<Button>());
            return view;
        }

        private static Transform CupSelectionScreen()
        {
            var screens = (List<ScreenIdentifier>)Fields.Get(ApplicationController.Instance.UiController, "_screenIdentifiers");
            return screens.Find(screen => screen.ScreenType == ScreenType.CupSelection).ScreenRootGameObject.transform;
        }

        private static GameObject Child(Transform parent, string name)
        {
            var child = new GameObject(name);
            child.transform.SetParent(parent);
            return child;
        }
    }
}
