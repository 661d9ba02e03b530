/*
 * Holds one season's texts and rating rows for the Hall of Fame screen, and switches between a
 * completed layout and an uncompleted mask. SetCompletedState shows exactly one of the two roots
 * and records the flag that IsCompleted returns. Callers read that flag to decide whether to fill
 * the rating rows or a days-left text.
 */
using Assets.Content.Scripts.Core.UI.Common;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Content.Scripts.Core.UI.Screens.HallOfFame
{
    public class SeasonInfoView : MonoBehaviour
    {
        #region Fields
        
        [SerializeField]
        private GameObject _completedElementsRootGameObject;

        [SerializeField]
        private GameObject _unCompletedMaskRootGameObject;

        [Space(10)]
        [SerializeField]
        private Text _daysLeftHolder;

        [Space(10)]
        [SerializeField]
        private Text _nameHolder;

        [SerializeField]
        private Text _startDateHolder;

        [SerializeField]
        private Text _endDateHolder;

        [Space(10)]
        [SerializeField]
        private ElementInRatingView[] _elementsInRatingViews;
        
        private bool _isCompleted;

        #endregion

        #region Properties
        
        public Text DaysLeftHolder => _daysLeftHolder;
        
        public Text NameHolder => _nameHolder;
        
        public Text StartDateHolder => _startDateHolder;
        
        public Text EndDateHolder => _endDateHolder;
        
        public bool IsCompleted => _isCompleted;
        
        public ElementInRatingView[] ElementInRatingViews => _elementsInRatingViews;

        #endregion

        #region Method declaration

        /// <summary>
        /// Both roots are set on each call, so switching back and forth leaves exactly one visible;
        /// _isCompleted stays false until the first call.
        /// </summary>
        public void SetCompletedState(bool state)
        {
            if (state)
            {
                _completedElementsRootGameObject.SetActive(true);
                _unCompletedMaskRootGameObject.SetActive(false);
                _isCompleted = true;
                return;
            }

            _completedElementsRootGameObject.SetActive(false);
            _unCompletedMaskRootGameObject.SetActive(true);
            _isCompleted = false;
        }
        
        #endregion
    }
}
