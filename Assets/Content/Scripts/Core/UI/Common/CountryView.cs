/*
 * Holds a country entry's flag image, name text and select button, exposed as read-only properties
 * for other code to fill and to attach click handlers to.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Content.Scripts.Core.UI.Common
{
    public class CountryView : MonoBehaviour
    {
        [SerializeField]
        private Image _flagHolder;

        [SerializeField]
        private Text _nameHolder;

        [SerializeField]
        private Button _selectButton;

        public Image FlagHolder
        {
            get { return _flagHolder; }
        }

        public Text NameHolder
        {
            get { return _nameHolder; }
        }

        public Button SelectButton
        {
            get { return _selectButton; }
        }
    }
}
