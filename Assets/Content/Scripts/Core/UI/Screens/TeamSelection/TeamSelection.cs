/*
 * Team selection screen. The first Initialize copies the controller's team list and builds page
 * objects that each hold up to _countInPage team views. It then fills names, plus flags unless the
 * controller is in auto work, and wires each view's button to save that team's id in PlayerPrefs
 * and close. Finally it sizes the page indicator. _isInitialized makes every later Initialize
 * return at once. The flag is already set inside InitializeTeamsTable before the views are filled.
 */
using System.Collections.Generic;
using Assets.Content.Scripts.Core.UI.Common;
using Assets.Content.Scripts.Core.UI.Common.ScrollBarIndicator;
using Assets.Content.Scripts.System;
using Assets.Content.Scripts.System.ServerProvider;
using Assets.Content.Scripts.System.ServerProvider.SQLite;
using UnityEngine;

namespace Assets.Content.Scripts.Core.UI.Screens.TeamSelection
{
    public class TeamSelection : MonoBehaviour, IScreen
    {
        [SerializeField] private UIController _uiController;

        [Space]
        [SerializeField] private CountryView _teamViewPrefab;
        [SerializeField] private Transform _contentParentTransform;
        [SerializeField] private int _countInPage;

        [Space]
        [SerializeField] private ScrollBarIndicator _scrollBarIndicator;

        /// <summary>
        /// Views and _teamsArray share indices: view i shows and selects _teamsArray[i].
        /// </summary>
        private CountryView[] _teamViews;
        private TeamsRankings[] _teamsArray;
        private IServerProviderGameLogick _serverProviderGameLogick;
        private bool _requestIsSent;
        /// <summary>
        /// PlayerPrefs key for the chosen team; the stored value is a TeamId, not a list position.
        /// </summary>
        private const string CurrentTeamNumberSaveKey = "CURRENT_TEAM";

        private int TeamsNumber => _uiController.GetData.TeamsList.Count;

        private bool _isInitialized;
        /// <summary>
        /// Page prefab. Each instance is parented under _contentParentTransform and receives up to
        /// _countInPage views.
        /// </summary>
        [SerializeField] private Transform _page;

        public void Initialize()
        {
            if (_isInitialized)
            {
                return;
            }
            
            // In auto-work mode the server provider stays unassigned and no flags are loaded.
            if(_uiController.IsAutoWork == false)
            {
                _serverProviderGameLogick = ApplicationController.Instance.ServerProvider;
            }

            InitializeTeamsArray();
            UpdateTeamsTable(_teamsArray);
            InitializeTeamButtons();
            _isInitialized = true;

            // Page count for the indicator: 10 teams with 4 per page give 9/4 + 1 = 3, and an exact
            // multiple no extra, as 7/4 + 1 = 2; a _countInPage of zero throws.
            _scrollBarIndicator.Initialize((_teamsArray.Length - 1)/_countInPage + 1);
        }
        
        public void Close()
        {
            _uiController.CloseScreen();
        }

        private void InitializeTeamsArray()
        {
            // ToArray takes a snapshot, so changes to TeamsList after the first Initialize don't
            // reach this screen.
            _teamsArray = _uiController.GetData.TeamsList.ToArray();
        }

        private void UpdateTeamsTable(IList<TeamsRankings> teams)
        {
            // This runs before Initialize sets the flag, so on the first pass the table is built
            // once.
            if (_isInitialized == false)
            {
                InitializeTeamsTable(teams.Count);
            }
            InitializeTeamsViews(teams);
        }

        private void InitializeTeamsTable(int numberOfTeams)
        {
            InitializeTeamViewsArray(numberOfTeams);
            InstantiateTeamViews(numberOfTeams);

            _isInitialized = true;
        }

        private void InitializeTeamViewsArray(int length)
        {
            _teamViews = new CountryView[length];
        }

        private void InstantiateTeamViews(int numberOfViews)
        {
            // The first page is created before the loop, so even zero teams leave one empty page.
            var tempPage = ObjectCreator<Transform>.CreateObjectWithComponent(_page, _contentParentTransform);

            for (int i = 0; i < numberOfViews; i++)
            {
                // With _countInPage 4 and 10 teams, new pages start at i = 4 and i = 8, giving
                // pages of 4, 4 and 2 views. With _countInPage 0 and more than one team, the
                // modulo throws at i = 1.
                if (i > 0 && i % _countInPage == 0)
                {
                    tempPage = ObjectCreator<Transform>.CreateObjectWithComponent(_page, _contentParentTransform);
                }

                _teamViews[i] = ObjectCreator<CountryView>.CreateObjectWithComponent(_teamViewPrefab, tempPage);
            }
        }

        private void InitializeTeamsViews(IList<TeamsRankings> teams)
        {
            for (int i = 0; i < teams.Count; i++)
            {
                _teamViews[i].NameHolder.text = teams[i].Name;
                if (_uiController.IsAutoWork == false)
                {
                    _teamViews[i].FlagHolder.sprite = ApplicationController.Instance.ContentProvider.GetTeamIcon(teams[i].TeamId);
                }
            }
        }

        private void InitializeTeamButtons()
        {
            for (int i = 0; i < _teamViews.Length; i++)
            {
                // Copying the id into a per-iteration local gives each listener its own value. A
                // lambda over the for-loop variable i would see its final value.
                var tempId = _teamsArray[i].TeamId;
                _teamViews[i].SelectButton.onClick.AddListener( () => OnTeamSelected(tempId) );
            }
        }
        
        private void OnTeamSelected(int teamID)
        {
            SaveCurrentTeamNumber(teamID);
            Close();
        }

        private void SaveCurrentTeamNumber(int value)
        {
            PlayerPrefs.SetInt(CurrentTeamNumberSaveKey, value);
        }
    }
}
