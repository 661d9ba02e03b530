/*
 * Shows page dots for a horizontal ScrollRect, fills the dot for the current page and raises
 * OnStepChanged with that page's index. Initialize creates the dots only on its first call; every
 * call refreshes them and adds a listener that refreshes them on each scroll change. Deactivate
 * removes every listener on the ScrollRect, including ones added by other code, and calling
 * Initialize again without Deactivate adds a further listener.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Content.Scripts.Core.UI.Common.ScrollBarIndicator
{
    public class ScrollBarIndicator : MonoBehaviour
    {
        [Header("ScrollRect component of a scroll")]
        [SerializeField]
        private ScrollRect _scrollRect;
        
        [Space]
        [SerializeField]
        private Transform _scrollBarStepsParrent;

        [Space]
        [SerializeField]
        private ScrollBarStep _scrollBarStepPrefab;

        public event Action<int> OnStepChanged;

        private ScrollBarStep[] _scrollBarSteps;

        private bool _isInitialized;

        private float ScrollValue
        {
            get
            {
                return _scrollRect.horizontalNormalizedPosition;
            }
        }

        private int CurrentIndicator
        {
            get
            {
                // The 10f factors cancel, so this is ScrollValue times the dot count, truncated:
                // with 4 dots, 0.6 gives 2.
                var indicatorNumber = (int)(10f * ScrollValue / (10f / _scrollBarSteps.Length));

                // At the right edge, 1.0 times the count would point one past the last dot, so the
                // index is pulled back: 1.0 with 4 dots gives 3.
                if (ScrollValue >= 1)
                {
                    indicatorNumber--;
                }
                return indicatorNumber;
            }
        }

        public void Initialize(int stepsCount)
        {
            // The dot count is fixed on the first call; later calls ignore stepsCount.
            if (!_isInitialized)
            {
                InitializeScrollBarStepsArray(stepsCount);
                InstantiateScrollBarSteps(stepsCount);
                _isInitialized = true;
            }

            UpdateIndicators();
            SignScrollEvents();
        }

        public void Deactivate()
        {
            _scrollRect.onValueChanged.RemoveAllListeners();
        }

        private void SignScrollEvents()
        {
            _scrollRect.onValueChanged.AddListener((Vector2 normalizedPosition) =>
            {
                UpdateIndicators();
            });
        }

        private void UpdateIndicators()
        {
            for (var i = 0; i < _scrollBarSteps.Length; i++)
            {
                if (i == CurrentIndicator)
                {
                    SetIndicatorState(CurrentIndicator, true);

                    // OnStepChanged fires on every refresh, not only when the page changes, so
                    // every scroll tick raises it again.
                    if (OnStepChanged != null)
                    {
                        OnStepChanged(CurrentIndicator);
                    }
                }
                else
                {
                    SetIndicatorState(i, false);
                }
            }
        }

        private void SetIndicatorState(int stepNumber, bool state)
        {
            _scrollBarSteps[stepNumber].SetFillState(state);
        }

        private void InstantiateScrollBarSteps(int count)
        {
            for (var i = 0; i < count; i++)
            {
                _scrollBarSteps[i] = ObjectCreator<ScrollBarStep>.CreateObjectWithComponent(_scrollBarStepPrefab, _scrollBarStepsParrent);
            }

            // A lone dot is hidden, since a single page has nothing to switch between.
            if (_scrollBarSteps.Length == 1)
            {
                _scrollBarSteps[0].gameObject.SetActive(false);
            }
        }

        private void InitializeScrollBarStepsArray(int length)
        {
            _scrollBarSteps = new ScrollBarStep[length];
        }
    }
}
