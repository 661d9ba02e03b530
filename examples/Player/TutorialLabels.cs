/*
 * The labels of the match tutorial as the scene holds them: a hint under the shot example and one
 * under the goalkeeper controls, each with its authored text and the localisation key that
 * replaces it, listed in the tutorial screen's localised texts.
 */
using Assets.Content.Scripts.Core.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    public static class TutorialLabels
    {
        public static void Fill(object tutorialView)
        {
            Fields.Set(Fields.Get(tutorialView, "_tutorialScreen"), "_localisationTexts", new[]
            {
                Label((GameObject)Fields.Get(tutorialView, "_shotExample"), "_shotHint", "SWIPE TO SHOOT", "key82"),
                Label((GameObject)Fields.Get(tutorialView, "_goalkeeperControls"), "_goalkeeperHint", "SWIPE TO SAVE", "key83"),
            });
        }

        private static LocalisationController Label(GameObject parent, string name, string text, string key)
        {
            var label = new GameObject(name);
            label.transform.SetParent(parent.transform);
            label.AddComponent<Text>().text = text;
            var localisation = label.AddComponent<LocalisationController>();
            Fields.Set(localisation, "_key", key);
            return localisation;
        }
    }
}
