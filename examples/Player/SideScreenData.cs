/*
 * The scene data of the screens around the cup (options, store, ratings, hall of fame, season
 * completed) that a blank cannot give: tab toggles with the first one on, the sizes of the
 * finalist lists, counts, the sound button's texts, the no-ads item, the restore outcome labels,
 * and buttons that sit on the same object as the component they serve.
 */
using Assets.Content.Scripts.Core.UI.Screens.HallOfFame;
using Assets.Content.Scripts.Core.UI.Screens.Options;
using Assets.Content.Scripts.Core.UI.Screens.Rating;
using Assets.Content.Scripts.Core.UI.Screens.SeasonCompletedScreen;
using Assets.Content.Scripts.Core.UI.Screens.Store;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    public static class SideScreenData
    {
        private const int FinalistsShown = 3;

        public static void Fill(Component screen)
        {
            if (screen is OptionsScreen)
            {
                Component sound = OwnButton(screen, "_soundButton");
                Fields.Set(sound, "_trueStateText", "SOUND ON");
                Fields.Set(sound, "_falseStateText", "SOUND OFF");
                Component noAds = OwnButton(screen, "_noAdButton");
                Fields.Set(noAds, "item", Resources.Load<ShopItem>("IAP/no_ads"));
                Component restore = OwnButton(screen, "_restoreButton");
                GameObject outcome = Child(restore.transform, "onRestored");
                Fields.Set(restore, "onRestored", outcome);
                Fields.Set(restore, "onSuccess", Label(outcome.transform, "onSuccess", "PURCHASES RESTORED"));
                Fields.Set(restore, "onFail", Label(outcome.transform, "onFail", "NOTHING TO RESTORE"));
                outcome.SetActive(false);
            }
            if (screen is StoreScreen)
            {
                Child(screen.transform, "CurrencyView").AddComponent<CurrencyView>();
            }
            if (screen is RatingScreen)
            {
                Fields.Set(Fields.Get(screen, "_playersRatingViewRule"), "_totalElementsNumber", 20);
                Under(screen, "_playerCountryRatingContentHolder", "_playersRatingScrollRect");
                Under(screen, "_playerWorldRatingContentHolder", "_worldRaitingScrol");
                Under(screen, "_lastMatchesContentHolder", "_personalStatisticsView");
                Tabs(screen, "_tabTogglesGroup", 4);
            }
            if (screen is HallOfFameScreen)
            {
                Fields.Set(screen, "_seasonInfoViewsInPanelCount", 3);
                ScreenData.Sized(Fields.Get(screen, "_seasonInfoViewPrefab"), "_elementsInRatingViews", FinalistsShown);
                Tabs(screen, "_tabTogglesGroup", 2);
            }
            if (screen is SeasonCompletedScreen)
            {
                ScreenData.Sized(Fields.Get(screen, "_bestTeamsView"), "_elementsInRatingViews", FinalistsShown);
                ScreenData.Sized(Fields.Get(screen, "_bestPlayersView"), "_elementsInRatingViews", FinalistsShown);
            }
        }

        /// <summary>
        /// Puts the Button of the component named by the field on the component's own object, as
        /// the scene has it, so a press on that object's name taps it.
        /// </summary>
        private static Component OwnButton(Component screen, string name)
        {
            var component = (Component)Fields.Get(screen, name);
            Fields.Set(component, "_button", component.gameObject.AddComponent<Button>());
            return component;
        }

        /// <summary>
        /// The toggles and labels of a screen's tab group, one child each of an object carrying
        /// their ToggleGroup; the first tab is on.
        /// </summary>
        private static void Tabs(Component screen, string name, int count)
        {
            object group = Fields.Get(screen, name);
            GameObject tabs = Child(screen.transform, name);
            tabs.AddComponent<ToggleGroup>();
            var toggles = new Toggle[count];
            var labels = new Text[count];
            for (int i = 0; i < count; i++)
            {
                toggles[i] = Child(tabs.transform, "Tab" + i).AddComponent<Toggle>();
                labels[i] = Child(toggles[i].transform, "Label").AddComponent<Text>();
            }
            toggles[0].isOn = true;
            Fields.Set(group, "_contentToggles", toggles);
            Fields.Set(group, "_toggleLabels", labels);
        }

        /// <summary>
        /// Places the object of one field under the object of another, as the scene nests them.
        /// </summary>
        private static void Under(Component screen, string child, string parent)
        {
            Transform(Fields.Get(screen, child)).SetParent(Transform(Fields.Get(screen, parent)));
        }

        private static Transform Transform(object part)
        {
            return part is GameObject gameObject ? gameObject.transform : ((Component)part).transform;
        }

        private static GameObject Label(Transform parent, string name, string text)
        {
            GameObject label = Child(parent, name);
            label.AddComponent<Text>().text = text;
            label.SetActive(false);
            return label;
        }

        private static GameObject Child(Transform parent, string name)
        {
            var child = new GameObject(name);
            child.transform.SetParent(parent);
            return child;
        }
    }
}
