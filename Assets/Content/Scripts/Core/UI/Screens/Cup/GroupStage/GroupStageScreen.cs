/*
 * Shows the user's cup group: a standings table, the next match, the user's group matches and the
 * player's rating. Initialize reads the cup from the UI controller. Outside auto-work mode it
 * refreshes every part from that cup model; in auto-work mode it only wires the start button to
 * the next-match screen. Once the group stage is completed, a mask covers the group and the start
 * button goes to the cup's StartPlayOff; otherwise it opens the next-match screen. Match rows are
 * cloned from a template on the first refresh and reused afterwards.
 */
using UnityEngine;
using UnityEngine.UI;

using Assets.Content.Scripts.System;
using Assets.Content.Scripts.Core.UI.Common;


namespace Assets.Content.Scripts.Core.UI.Screens.Cup.GroupStage
{
    public class GroupStageScreen : MonoBehaviour, IScreen
    {
        [SerializeField] private UIController _uiController;

        [Space]
        [SerializeField] private RatingBarView _ratingBarView;

        [Header("Group")]
        [SerializeField] private GroupView _groupView;
        [SerializeField] private GameObject _groupStageMask;

        [Header("Essential Buttons")]
        [SerializeField] private Button _startPlayOffButton;

        [Header("Matches")]
        [SerializeField] private Transform _matchesContentHolder;
        [SerializeField] private MatchView _matchViewTemplate;
        [SerializeField] private MatchView _currentMatchView;

        private MatchView[] _matchViews;

        private bool _matchesViewsAreInitialized;

        private global::Cup _cup;
        
        public void Initialize()
        {
            _cup = _uiController.GetCup;

            if (!_uiController.IsAutoWork)
            {
                UpdateGroupTable();

                UpdateCurrentMatch();
                UpdateMatches();
                UpdateRatingBarView();
            }
            else
            {
                // Listeners are cleared before adding, so repeated Initialize calls do not stack
                // handlers on the button.
                _startPlayOffButton.onClick.RemoveAllListeners();
                _startPlayOffButton.onClick.AddListener(delegate
                {
                    _uiController.ShowScreen(ScreenType.NextMatch);
                });
            }
        }

        public void Close()
        {
            _uiController.CloseScreen();
        }
        
        private void UpdateGroupTable()
        {
            UpdateGroupView();

            if (_cup.GroupStageIsCompleted)
            {
                ConcludeGroupStage();
            }
            else
            {
                ResetGroupStageMode();
            }
        }

        private void UpdateMatches()
        {
            UpdateMatchesTable(_cup.UserGroupMatches);
        }

        private void UpdateCurrentMatch()
        {
            SetCurrentMatchView(_cup.CurrentUserMatch);
        }

        private void UpdateRatingBarView()
        {
            _ratingBarView.SetRatingValue(_uiController.GetData.PlayerInformation.Ranking);
        }

        private void UpdateGroupView()
        {
            // Rows run up to TeamsInGroupCount, so both the group view and the user's group model
            // need at least that many teams.
            for(int i = 0; i < _cup.CupFeatures.TeamsInGroupCount; i++)
            {
                var currentTeamInGroupView = _groupView.TeamsInGroup[i];
                var currentTeamInGroupModel = _cup.UserTeamGroup.Teams[i];

                // Only the user's team is highlighted. Another row is unhighlighted only if it
                // currently is, since the row views persist between refreshes.
                if(currentTeamInGroupModel.TeamId == _cup.UserTeam.TeamId)
                {
                    UIUtil.HighlightTarget(currentTeamInGroupView, 0);
                }
                else if(currentTeamInGroupView.IsHighlighted)
                {
                    UIUtil.UnHighlightTarget(currentTeamInGroupView, 0);
                }

                // Position is 1-based: the first team in the model list is shown as 1.
                UpdateTeamInGroupView(currentTeamInGroupView, currentTeamInGroupModel, (i + 1));
            }
            
            _groupView.GroupLabel.text = _cup.UserTeamGroup.GroupChar.ToString().ToUpper();
            // The match number is stored 0-based, so a stored 0 is displayed as "1".
            _groupView.CurrentGroupMatchNumber.text = (_cup.CurrentGroupMatchNumber + 1).ToString();

            UpdateChangeTeamFunctionAvailability();
        }

        private void UpdateChangeTeamFunctionAvailability()
        {
            UpdateChangeTeamFunctionAvailability(_cup.UserTeam);
        }

        private void UpdateTeamInGroupView(TeamInGroupView teamView, Team teamModel, int position)
        {
            teamView.SetDraws(teamModel.Draw);
            teamView.SetIcon(_uiController.GetContentProvider.GetTeamIcon(teamModel.TeamId));
            teamView.SetLoses(teamModel.Lose);
            teamView.SetMatches(teamModel.Matches);
            teamView.SetName(teamModel.Name.ToUpper());
            teamView.SetPoints(teamModel.Points);
            teamView.SetPosition(position);
            teamView.SetWins(teamModel.Won);
        }

        private void ActivateGroupStageMask()
        {
            _groupStageMask.SetActive(true);
        }

        private void DeactivateGroupStageMask()
        {
            _groupStageMask.SetActive(false);
        }

        private void UpdateChangeTeamFunctionAvailability(Team userTeamModel)
        {
           
        }

        private void ConcludeGroupStage()
        {
            ActivateGroupStageMask();

            _startPlayOffButton.onClick.RemoveAllListeners();
            // The click goes straight to the cup model's StartPlayOff rather than through
            // ShowScreen.
            _startPlayOffButton.onClick.AddListener(_cup.StartPlayOff);
        }
        
        private void ResetGroupStageMode()
        {
            DeactivateGroupStageMask();

            _startPlayOffButton.onClick.RemoveAllListeners();
            _startPlayOffButton.onClick.AddListener(delegate 
            {
                _uiController.ShowScreen(ScreenType.NextMatch);
            });
        }

        private void UpdateMatchesTable(Match<Team>[] matchModels)
        {
            // The row count is fixed by the first call. Later calls reuse those views, and
            // InitializeMatchViews walks _matchViews.Length, so each later model array needs at
            // least that many matches.
            if(!_matchesViewsAreInitialized)
            {
                InitializeMatchesTable(matchModels.Length);
            }

            InitializeMatchViews(matchModels);
        }

        private void InitializeMatchesTable(int numberOfMatches)
        {
            InitializeMatchViewsArray(numberOfMatches);
            InstantiateMatchViews(numberOfMatches);

            _matchesViewsAreInitialized = true;
        }

        private void InitializeMatchViews(Match<Team>[] matchModels)
        {
            for (int i = 0; i < _matchViews.Length; i++)
            {
                _matchViews[i].SetHomeTeamIcon(_uiController.GetContentProvider.GetTeamIcon(matchModels[i].HomeTeam.TeamId));
                _matchViews[i].SetGuestTeamIcon(_uiController.GetContentProvider.GetTeamIcon(matchModels[i].GuestTeam.TeamId));
                _matchViews[i].SetHomeScore(matchModels[i].HomeScore);
                _matchViews[i].SetGuestScore(matchModels[i].GuestScore);
                _matchViews[i].SetMatchViewDependingOnResult(matchModels[i].Result);
            }
        }

        private void InstantiateMatchViews(int numberOfViews)
        {
            for (int i = 0; i < numberOfViews; i++)
            {
                _matchViews[i] = ObjectCreator<MatchView>.CreateObjectWithComponent(_matchViewTemplate, _matchesContentHolder);
                // Each clone is switched on explicitly, so rows show whatever the template's
                // active state is.
                _matchViews[i].gameObject.SetActive(true);
            }
        }

        private void InitializeMatchViewsArray(int length)
        {
            _matchViews = new MatchView[length];
        }

        private void SetCurrentMatchView(Match<Team> match)
        {
            // Only team names are shown for the current match; icons and scores are set on the
            // list rows.
            _currentMatchView.SetHomeTeamName(match.HomeTeam.Name);
            _currentMatchView.SetGuestTeamName(match.GuestTeam.Name);
        }
    }
}
