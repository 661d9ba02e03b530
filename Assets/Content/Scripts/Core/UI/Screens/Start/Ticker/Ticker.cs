/*
 * Drives a scrolling ticker made of several content views. Initialize starts a coroutine that
 * checks every 0.3 seconds whether any view's anchored x has passed left of a threshold, and if so
 * raises OnUpdateTickerContentView. A listener can answer by calling UpdateContentInfoWithStep,
 * which refills one view at a time in round-robin order. Deactivate stops the polling.
 */
using System;
using System.Collections;
using UnityEngine;

namespace Assets.Content.Scripts.Core.UI.Screens.Start.Ticker
{
    public class Ticker : MonoBehaviour
    {
        [SerializeField] private TickerContentView[] _tickerContentViews;
        /// <summary>
        /// Threshold in anchored-position units: with the default, a view at x = -1250 counts as
        /// scrolled out, and a view at -1150 does not.
        /// </summary>
        [SerializeField] private float _leftContentViewUpdatePoint = -1200f;

        /// <summary>
        /// Index of the next view to refill. It wraps back to zero after the last view.
        /// </summary>
        private int _currentStep = 0;
        private Coroutine _statusCheckerCoroutine;

        public int TickerDataCount => _tickerContentViews.Length;

        public event Action OnUpdateTickerContentView;

        public void Initialize()
        {
            RunContentViewStatusChecker();
        }

        public void Deactivate()
        {
            StopContentViewStatusChecker();
        }

        /// <summary>
        /// With three views, successive calls fill views 0, 1, 2, then 0 again.
        /// </summary>
        public void UpdateContentInfoWithStep(TickerContent tickerContent)
        {
            _tickerContentViews[_currentStep].Initialize(tickerContent);
            _currentStep++;
            if(_currentStep > _tickerContentViews.Length - 1)
            {
                _currentStep = 0;
            }
        }

        /// <summary>
        /// Fills views by matching index. A longer array than _tickerContentViews throws
        /// IndexOutOfRangeException, and a shorter one leaves the remaining views as they were.
        /// </summary>
        public void UpdateContentInfo(TickerContent[] tickerContents)
        {

            for (int i = 0; i < tickerContents.Length; i++)
            {
                _tickerContentViews[i].Initialize(tickerContents[i]);
            }
        }

        /// <summary>
        /// StartCoroutine needs an object active in the hierarchy, so a ticker that is inactive,
        /// or under an inactive parent, starts no checker and Initialize must be called again once
        /// it is active.
        /// </summary>
        private void RunContentViewStatusChecker()
        {
            if (gameObject.activeInHierarchy == false)
            {
                return;
            }

            _statusCheckerCoroutine = StartCoroutine(CheckContentViewStatusCoroutine());
        }

        private IEnumerator CheckContentViewStatusCoroutine()
        {
            while (true)
            {
                for (int i = 0; i < _tickerContentViews.Length; i++)
                {
                    // At most one event fires per check, for the first view found past the
                    // threshold, and none fires while nobody is subscribed. Position isn't changed
                    // here, so the event repeats every check while a view stays past the
                    // threshold.
                    if (_tickerContentViews[i].TickerContentViewTransform.anchoredPosition.x < _leftContentViewUpdatePoint && OnUpdateTickerContentView != null)
                    {
                        OnUpdateTickerContentView();
                        break;
                    }
                }

                yield return new WaitForSeconds(0.3f);
            }
        }

        /// <summary>
        /// Calling this when no checker runs does nothing. Clearing the handle lets a later
        /// Initialize start a fresh coroutine.
        /// </summary>
        private void StopContentViewStatusChecker()
        {
            if (_statusCheckerCoroutine != null)
            {
                StopCoroutine(_statusCheckerCoroutine);
                _statusCheckerCoroutine = null;
            }
        }
    }
}
