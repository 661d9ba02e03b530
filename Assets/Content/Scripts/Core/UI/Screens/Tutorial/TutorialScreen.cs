/*
 * Initializes each assigned localisation controller when the tutorial screen's Initialize is
 * called; a null array is skipped.
 */
using UnityEngine;

namespace Assets.Content.Scripts.Core.UI.Screens.Tutorial
{
    /// <summary>
    /// Tutorial screen; Initialize sets its localised texts.
    /// </summary>
    public class TutorialScreen : MonoBehaviour
    {
        [SerializeField] private LocalisationController[] _localisationTexts;

        public void Initialize()
        {
            SetLocalisationText();
        }

        private void SetLocalisationText()
        {
            if(_localisationTexts == null)
            {
                return;
            }

            // Controllers are initialized in their Inspector array order.
            for (int i = 0; i < _localisationTexts.Length; i++)
            {
                _localisationTexts[i].Initialize();
            }
        }
    }
}
