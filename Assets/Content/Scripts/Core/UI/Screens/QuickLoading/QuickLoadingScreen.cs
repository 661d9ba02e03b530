/*
 * Shows an animated circular fill while server data updates. The screen closes itself when the
 * EventsHolder's server data update event reports End. The _isOpened flag makes repeated
 * Initialize calls no-ops, so the screen never subscribes twice or starts a second coroutine.
 * Close undoes each setup step: it stops the coroutine, reactivates the listed objects and
 * unsubscribes, then clears the flag. Statuses other than End are shown as lowercase text.
 */
using Assets.Content.Scripts.System;
using Assets.Content.Scripts.System.ServerProvider;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Content.Scripts.Core.UI.Screens.QuickLoading
{
    public class QuickLoadingScreen : MonoBehaviour, IScreen
    {
        [SerializeField]
        private UIController _uiController;
        [Header("BallBar Options")]
        [SerializeField]
        private Image _circleBarIcon;
        [SerializeField]
        private float _fillingStep = 0.2f;
        [SerializeField]
        private float _fillingDelay = 0.1f;
        [Space(10)]
        [SerializeField]
        private Text _downloadStatus;
        [SerializeField]
        private GameObject[] _hiddenWhenLoadingGameObjects;

        /// <summary>
        /// Set after setup in Initialize and cleared at the end of Close. It guards against a
        /// second subscription while the screen is open.
        /// </summary>
        private bool _isOpened;
        private Coroutine _fillingCoroutine;

        public void Initialize()
        {
            if (_isOpened)
            {
                return;
            }

            SignEvents();
            
            if (_uiController.StartLoadingIsActive)
            {
                // Objects are hidden only while the start loading is active, yet Close reactivates
                // the whole list either way.
                HideGameObjects();
            }

            StartFillingCircleBar();

            _isOpened = true;
        }

        public void Close()
        {
            StopFillingCircleBar();
            ShowGameObjects();
            UnSignEvents();
            _uiController.CloseScreen();

            _isOpened = false;
        }

        private void OnUpdateServerData(ServerDataUpdateStatus updateStatus)
        {
            if (updateStatus != ServerDataUpdateStatus.End)
            {
                // Shows the enum member's name in lower case and keeps the screen open.
                _downloadStatus.text = updateStatus.ToString().ToLower(); 
                return;
            }
            
            Close();
        }

        private void HideGameObjects()
        {
            for (int i = 0; i < _hiddenWhenLoadingGameObjects.Length; i++)
            {
                _hiddenWhenLoadingGameObjects[i].SetActive(false);
            }
        }

        private void ShowGameObjects()
        {
            for (int i = 0; i < _hiddenWhenLoadingGameObjects.Length; i++)
            {
                _hiddenWhenLoadingGameObjects[i].SetActive(true);
            }
        }

        private void SignEvents()
        {
            Singleton<EventsHolder>.Instance.UpdateServerDataEvent += OnUpdateServerData;
        }

        private void UnSignEvents()
        {
            Singleton<EventsHolder>.Instance.UpdateServerDataEvent -= OnUpdateServerData;
        }
        
        private void StartFillingCircleBar()
        {
            _fillingCoroutine = StartCoroutine(FillBarBallCoroutine());
        }

        private void StopFillingCircleBar()
        {
            if (_fillingCoroutine != null)
            {
                StopCoroutine(_fillingCoroutine);
                _fillingCoroutine = null;
            }
        }

        private IEnumerator FillBarBallCoroutine()
        {
            _circleBarIcon.fillAmount = 0.1f;
            // Loops until Close stops the coroutine through StopFillingCircleBar.
            while (true)
            {
                // Each wake adds _fillingStep times the frame's deltaTime. With the defaults and a
                // 0.016 s frame, that is about 0.0032 every 0.1 s. Once the fill reaches 1, the
                // next wake resets it to 0 and the cycle repeats.
                _circleBarIcon.fillAmount = _circleBarIcon.fillAmount < 1 ? _circleBarIcon.fillAmount + _fillingStep * Time.deltaTime : 0;
                yield return new WaitForSeconds(_fillingDelay);
            }
        }
    }
}
