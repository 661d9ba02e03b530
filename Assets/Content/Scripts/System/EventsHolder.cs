/*
 * Relays events between components: one side subscribes to a public event, and another raises it
 * through the matching method, which does nothing when no handler is attached. The events cover
 * shots, goalkeeper and forward input, AI turns, offline mode, server errors, download and update
 * status, server-provider readiness, server responses, UI panels, season final data and
 * localization loading. Handlers run synchronously inside the raising call, in the order they
 * subscribed, and an exception from one stops the rest and reaches the caller.
 */
using System;
using Assets.Content.Scripts.Core.Pawn;
using Assets.Content.Scripts.Core.UI.Screens;
using Assets.Content.Scripts.System.ServerProvider;

namespace Assets.Content.Scripts.System
{
    public class EventsHolder : Singleton<EventsHolder>
    {
        #region GameEvents

        public event Action OnShootStarted;

        public void InvokeShoot()
        {
            // The null check matters because raising an event with no subscribers would otherwise
            // throw NullReferenceException; every method below repeats it.
            if ( OnShootStarted != null )
                OnShootStarted();
        }

        public event Action<PawnMoveDirection> OnGoalkeeperInputReceived;

        /// <summary>
        /// The direction reaches every handler unchanged, with no filtering here.
        /// </summary>
        public void InvokeGoalkeeperInput(PawnMoveDirection direction)
        {
            if ( OnGoalkeeperInputReceived != null )
                OnGoalkeeperInputReceived(direction);
        }

        public event Action OnForwardInputReceived;

        public void InvokeForwardInput()
        {
            if ( OnForwardInputReceived != null )
                OnForwardInputReceived();
        }

        public event Action OnAITurnStarted;

        public void InvokeAITurn()
        {
            if ( OnAITurnStarted != null )
                OnAITurnStarted();
        }
        #endregion

        #region Server

                                #region SetOfflineMode

        public event Action SetOfflineEvent;

        public void SetOffline()
        {
            if ( SetOfflineEvent != null )
                SetOfflineEvent();
        }

                                #endregion


                            #region UpdateServerData

        /// <summary>
        /// The error id is passed through as given, and this class attaches no meaning to it.
        /// </summary>
        public event Action<int> ServerErrorEvent;

        public void ServerError(int errorId)
        {
            if ( ServerErrorEvent != null )
                ServerErrorEvent(errorId);
        }

        public event Action<DownloadStatus> ServerDownloadStatusEvent;

        public void ServerDownloadStatus(DownloadStatus downloadStatus)
        {
            if ( ServerDownloadStatusEvent != null )
                ServerDownloadStatusEvent(downloadStatus);
        }


        public event Action<ServerDataUpdateStatus> UpdateServerDataEvent;

        public void UpdateServerData(ServerDataUpdateStatus status)
        {
            if ( UpdateServerDataEvent != null )
                UpdateServerDataEvent(status);
        }

        /// <summary>
        /// ApplicationController subscribes here before starting the server provider, and it builds
        /// its second startup phase when this is raised.
        /// </summary>
        public event Action ServerProviderInitializeCompliteEvent;

        public void ServerProviderInitializeComplite()
        {
            if ( ServerProviderInitializeCompliteEvent != null )
                ServerProviderInitializeCompliteEvent();
        }

                                #endregion



        /// <summary>
        /// The four response events share one shape: each hands its handlers the
        /// ServerProviderResponseStatus passed to the raising method.
        /// </summary>
        public event Action<ServerProviderResponseStatus> AddNewIdResponseEvent;

        public void AddNewIdResponse(ServerProviderResponseStatus status)
        {
            if ( AddNewIdResponseEvent != null )
                AddNewIdResponseEvent(status);
        }

        public event Action<ServerProviderResponseStatus> ChangeCountryResponseEvent;

        public void ChangeCountryResponse(ServerProviderResponseStatus status)
        {
            if ( ChangeCountryResponseEvent != null )
                ChangeCountryResponseEvent(status);
        }

        public event Action<ServerProviderResponseStatus> SetRankingsResponseEvent;

        public void SetRankingsResponse(ServerProviderResponseStatus status)
        {
            if ( SetRankingsResponseEvent != null )
                SetRankingsResponseEvent(status);
        }

        public event Action<ServerProviderResponseStatus> SetPlayerStatisticResponseEvent;

        public void SetPlayerStatisticResponse(ServerProviderResponseStatus status)
        {
            if ( SetPlayerStatisticResponseEvent != null )
                SetPlayerStatisticResponseEvent(status);
        }
        #endregion

        #region Unity Events


        /// <summary>
        /// The panel and reload events carry no data, so handlers must read whatever state they
        /// need themselves.
        /// </summary>
        public event Action ShowDownloadPanelEvent;

        public void ShowDownloadPanel()
        {
            if ( ShowDownloadPanelEvent != null )
                ShowDownloadPanelEvent();
        }


        public event Action ShowCriticalPanelEvent;

        public void ShowCriticalPanel()
        {
            if ( ShowCriticalPanelEvent != null )
                ShowCriticalPanelEvent();
        }


        public event Action ReloadSeasonFinalDataEvent;

        public void ReloadSeasonFinalData()
        {
            if ( ReloadSeasonFinalDataEvent != null )
                ReloadSeasonFinalDataEvent();
        }
        #endregion


        public event Action LocalizationIsLoadEvent;

        public void LocalizationIsLoad()
        {
            if ( LocalizationIsLoadEvent != null )
                LocalizationIsLoadEvent();
        }

    }
}
