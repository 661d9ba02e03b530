/*
 * Runs a group of tab toggles where each toggle index is paired with an action, a label and an
 * optional icon. Whenever a toggle turns on, its action runs and every label is recolored.
 * Initialize must be called first: it stores the actions, subscribes to each toggle, then runs the
 * handler once so the toggle already on gets its action and colors. Deactivate removes the
 * listeners again. Up to two toggle indices can use their own highlight and idle color pairs
 * instead of the default pair.
 */
using System;

using UnityEngine;
using UnityEngine.UI;


namespace Assets.Content.Scripts.Core.UI.Common.Toggles
{
    [Serializable]
    public class TabTogglesGroup
    {
        [SerializeField] private Color _toggleHighlightColor;
        [SerializeField] private Color _toggleIdleColor;
        
        [SerializeField] private Color _toggleHighlightColor2;
        [SerializeField] private Color _toggleIdleColor2;
        
        [SerializeField] private Color _toggleHighlightColor3;
        [SerializeField] private Color _toggleIdleColor3;
        
        [SerializeField] private Toggle[] _contentToggles;
        [SerializeField] private Text[] _toggleLabels;
        [SerializeField] private Image[] _toggleIcon;
        
        /// <summary>
        /// Index of the toggle that uses the second color pair. The default -1 matches no index, so
        /// every toggle falls back to the first pair. _color3 works the same way for the third
        /// pair.
        /// </summary>
        [SerializeField] private int _color2 = -1;
        [SerializeField] private int _color3 = -1;

        private Action[] _toggleActions;


        public void Initialize(Action[] toggleActions)
        {
            InitializeToggleActions(toggleActions);
            SignToggleEvents();

            this.OnToggleClicked();
        }

        public void Deactivate()
        {
            UnSignToggleEvents();
        }

        private void SignToggleEvents()
        {
            for (int i = 0; i < _contentToggles.Length; i++)
            {
                // Only the toggle that turns on runs the action, not the one that turns off.
                _contentToggles[i].onValueChanged.AddListener(delegate (bool isOn) { if (isOn) { this.OnToggleClicked(); } });
            }
        }

        private void UnSignToggleEvents()
        {
            for (int i = 0; i < _contentToggles.Length; i++)
            {
                // RemoveAllListeners drops every runtime listener on the toggle, not only the one
                // added by SignToggleEvents.
                _contentToggles[i].onValueChanged.RemoveAllListeners();
            }
        }

        private void InitializeToggleActions(Action[] toggleActions)
        {
            // Actions are looked up by toggle index, so both arrays must have the same length. On
            // a mismatch the error is logged and _toggleActions keeps its earlier value.
            if (toggleActions.Length != _contentToggles.Length)
            {
                Debug.LogError(string.Format("[{0}][CheckErrors]ERROR: Different lengths!", this.GetType().Name));

                return;
            }

            _toggleActions = toggleActions;
        }

        private void OnToggleClicked()
        {
            int activeToggle = GetActiveToggle();

            HighlightToggleLabel(activeToggle);
            _toggleActions[activeToggle]();
        }

        /// <summary>
        /// Returns the index of the first toggle that is on, or -1 when none is.
        /// </summary>
        private int GetActiveToggle()
        {
            for (int i = 0; i < _contentToggles.Length; i++)
            {
                if(_contentToggles[i].isOn)
                {
                    return i;
                }
            }

            return -1;
        }

        /// <summary>
        /// Example: with _color2 = 1 and toggle 1 active, label 1 gets _toggleHighlightColor2 and
        /// the other labels get _toggleIdleColor, or _toggleIdleColor3 if their index equals
        /// _color3. Icons are skipped when the icon array is empty or an entry is null. A non-empty
        /// icon array must be as long as the labels.
        /// </summary>
        private void HighlightToggleLabel(int toggleIndex)
        {
            for (int i = 0; i < _toggleLabels.Length; i++)
            {
                if (i == toggleIndex)
                {
                    Color currentColor = toggleIndex == _color2 ?   _toggleHighlightColor2 :
                                         toggleIndex == _color3 ?   _toggleHighlightColor3 : _toggleHighlightColor;
                    _toggleLabels[toggleIndex].color = currentColor;

                    if (_toggleIcon.Length > 0 && _toggleIcon[toggleIndex] != null)
                    {
                        _toggleIcon[toggleIndex].color = currentColor;
                    }
                }
                else
                {
                    Color currentColor = i == _color2 ?   _toggleIdleColor2 :
                                         i == _color3 ?   _toggleIdleColor3 : _toggleIdleColor;

                    _toggleLabels[i].color = currentColor;

                    if (_toggleIcon.Length > 0 && _toggleIcon[i] != null)
                    {
                        _toggleIcon[i].color = currentColor;
                    }
                }
            }
        }
    }
}
