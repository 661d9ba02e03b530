/*
 * Calls Initialize on each serialized localisation controller. A null array is skipped. QuitScreen
 * does not implement IScreen.
 */
using UnityEngine;

namespace Assets.Content.Scripts.Core.UI.Screens.Quit
{
    /// <summary>
    /// Quit dialog; Initialize sets its localised texts.
    /// </summary>
    public class QuitScreen : MonoBehaviour
    {
        [SerializeField]
        private LocalisationController[] _localisationTexts;

        public void Initialize()
        {
            SetLocalisationText();
        }

        private void SetLocalisationText()
        {
            // A null array returns at once, and an empty one simply loops zero times.
            if (_localisationTexts == null)
            {
                return;
            }

            for (int i = 0; i < _localisationTexts.Length; i++)
            {
                _localisationTexts[i].Initialize();
            }
        }
    }
}
