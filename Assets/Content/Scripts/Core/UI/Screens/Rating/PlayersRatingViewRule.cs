/*
 * Serializable pair of counts, TotalElementsNumber and HighLowFromCurrentElementsNumber. Both are
 * set by the constructor or the inspector and are read-only afterwards. Nothing here checks their
 * range or how the two relate.
 */
using UnityEngine;

namespace Assets.Content.Scripts.Core.UI.Screens.Rating
{
    [global::System.Serializable]
    public class PlayersRatingViewRule
    {
        [SerializeField]
        private int _totalElementsNumber;
        [SerializeField]
        private int _highLowFromCurrentElementsNumber;

        /// <summary>
        /// Lets code build a rule directly, while inspector-made rules get their fields filled
        /// through Unity serialization.
        /// </summary>
        public PlayersRatingViewRule(int totalElementsNumber, int highLowFromCurrentElementsNumber)
        {
            _totalElementsNumber = totalElementsNumber;
            _highLowFromCurrentElementsNumber = highLowFromCurrentElementsNumber;
        }

        public int TotalElementsNumber
        {
            get
            {
                return _totalElementsNumber;
            }
        }
        public int HighLowFromCurrentElementsNumber
        {
            get
            {
                return _highLowFromCurrentElementsNumber;
            }
        }
    }
}
