/*
 * Shows download progress while the server provider starts up. Initialize subscribes to the events
 * holder's download-status and initialize-complete events and starts a looping coroutine that
 * fills the ring image. Each status event becomes a bar fill and a current/total text, using a
 * maximum chosen per indicator. When initialize-complete fires, Close stops the coroutine,
 * unsubscribes, closes this screen and opens the login screen.
 */
using System;
using System.Collections;
using System.Text;
using Assets.Content.Scripts.System;
using Assets.Content.Scripts.System.ServerProvider;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Content.Scripts.Core.UI.Screens.Loading
{
    public class LoadingScreen : MonoBehaviour, IScreen
    {
        #region Fields
        
        [SerializeField]
        private UIController _uiController;

        [Space(10)]
        [SerializeField]
        private Image _progressBarHolder;
        [SerializeField]
        private Text _progressLineHolder;

        [Header("BallBar Options")]
        [SerializeField]
        private Image _circleBarIcon;
        [SerializeField]
        private float _fillingStep = 0.05f;
        [SerializeField]
        private float _fillingDelay = 0.1f;

        private readonly StringBuilder progressLineContent = new StringBuilder();
        
        /// <summary>
        /// Maximum per DownloadStatus indicator, indexed by the indicator's integer value, so
        /// indicator values must fall within 0 to 4.
        /// </summary>
        private readonly int[] _downloadStatusArgumentMaxValues = { 2, 1, 2, 2, 2 };

        private Coroutine _fillingCoroutine;

        #endregion

        #region Method declaration
        
        public void Initialize()
        {
            SignEvents();
            StartFillingCircleBar();
        }

        public void Close()
        {
            StopFillingCircleBar();
            UnSignEvents();
            _uiController.CloseScreen();
            _uiController.ShowScreen(ScreenType.LoginScreen);
        }
        
        private void SignEvents()
        {
            // Close itself is the handler, so the screen leaves as soon as initialization
            // completes, and Close removes both subscriptions.
            Singleton<EventsHolder>.Instance.ServerProviderInitializeCompliteEvent += Close;
            Singleton<EventsHolder>.Instance.ServerDownloadStatusEvent += UpdateStatus;
        }

        private void UnSignEvents()
        {
            Singleton<EventsHolder>.Instance.ServerDownloadStatusEvent -= UpdateStatus;
            Singleton<EventsHolder>.Instance.ServerProviderInitializeCompliteEvent -= Close;
        }

        private void UpdateStatus(DownloadStatus downloadStatus)
        {
            int currentValue = downloadStatus.Index;
            int totalValue = _downloadStatusArgumentMaxValues[(int)downloadStatus.Indicator];
            UpdateProgressBar(currentValue, totalValue);
            UpdateProgressLine(currentValue, totalValue);
        }

        private void UpdateProgressBar(int currentValue, int totalValue)
        {
            // Multiplying by 1.0f forces float division; with index 1 and a maximum of 2, the fill
            // is 0.5 instead of the integer result 0.
            _progressBarHolder.fillAmount = currentValue / (totalValue * 1.0f);
        }

        private void UpdateProgressLine(int currentValue, int totalValue)
        {
            // One builder is reused and cleared first, so index 1 with a maximum of 2 yields the
            // text "1/2".
            progressLineContent.Remove(0, progressLineContent.Length);
            progressLineContent.Append(currentValue.ToString());
            progressLineContent.Append("/");
            progressLineContent.Append(totalValue.ToString());
            _progressLineHolder.text = progressLineContent.ToString();
        }

        private void StartFillingCircleBar()
        {
            _fillingCoroutine = StartCoroutine(FillBarBallCoroutine());
        }

        private void StopFillingCircleBar()
        {
            // The null check lets Close run when no coroutine is active, and resetting to null
            // keeps a second stop from reaching StopCoroutine.
            if (_fillingCoroutine != null)
            {
                StopCoroutine(_fillingCoroutine);
                _fillingCoroutine = null;
            }
        }

        private IEnumerator FillBarBallCoroutine()
        {
            _circleBarIcon.fillAmount = 0.1f;
            while (true)
            {
                // Adds _fillingStep each tick until the fill reaches 1, then wraps to 0; with the
                // defaults the ring grows from 0.1 by 0.05 every 0.1 seconds and wraps after
                // roughly two seconds.
                _circleBarIcon.fillAmount = _circleBarIcon.fillAmount < 1 
                                                ? _circleBarIcon.fillAmount + _fillingStep
                                                : 0;
                yield return new WaitForSeconds(_fillingDelay);
            }
        }

        #endregion
    }
}
