/*
 * Draws the cup's play-off bracket. Initialize rebuilds the list of per-stage MatchView arrays
 * from the PlayOffView, with one extra stage for larger tournaments, and resets the earlier-stage
 * views. It then fills every stage up to the current one from the cup model, sets the stage
 * caption and indicators, and updates the rating bar. The list must be rebuilt before anything
 * indexes it by stage, and list entry i lines up with the cup's PlayOffStages[i]. The back button
 * closes this screen and opens the start screen.
 */
using System.Linq;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

using Assets.Content.Scripts.Core.UI.Common;


namespace Assets.Content.Scripts.Core.UI.Screens.Cup.PlayOff
{
    public class PlayOffScreen : MonoBehaviour, IScreen
    {
        [SerializeField] private UIController _uiController;

        [Space]
        [SerializeField] private RatingBarView _ratingBarView;

        [Space]
        [SerializeField] private PlayOffView _playOffView;

        [Space]
        [SerializeField] private GameObject[] _stageIndicators;

        private global::Cup _cup;

        private List<MatchView[]> _playOffStageMatchViews = new List<MatchView[]>(CupParameters.PlayOffStages); 

        public void Initialize()
        {
            _cup = _uiController.GetCup;

            FillPlayOffMatchesList();
            SetPlayOffStageViews();
            ResetPlayOffStageViews();

            UpdateCurrentStage();
            UpdatePlayOffView();
            UpdateStageIndicators();

            UpdateRatingBar();
        }

        public void Close()
        {
            _uiController.CloseScreen();
        }

        public void OnBackButtonClicked()
        {
            this.Close();
            _uiController.ShowScreen(ScreenType.Start);
        }

        private void UpdateRatingBar()
        {
            _ratingBarView.SetRatingValue(_uiController.GetData.PlayerInformation.Ranking);
        }

        private void UpdateCurrentStage()
        {
            if (_cup.NextMatchIsFinal)
            {
                _playOffView.SetCurrentStageInfo("FINAL");
            }
            else
            {
                // Example: CurrentPlayOffStage 0 gives "PLAY OFF 1 / 8", 1 gives "1 / 4" and 2
                // gives "1 / 2".
                _playOffView.SetCurrentStageInfo(string.Format("PLAY OFF 1 / {0}", Mathf.Pow(2, (3 - _cup.CurrentPlayOffStage))));
            }
        }

        private void ResetPlayOffStageViews()
        {
            // Count - 1 leaves the last entry, the final's views, out of the reset.
            for(int i = 0; i < _playOffStageMatchViews.Count - 1; i++)
            {
                for(int j = 0; j < _playOffStageMatchViews[i].Length; j++)
                {
                    _playOffStageMatchViews[i][j].Reset();
                }
            }
        }

        private void UpdatePlayOffView()
        {
            // Only stages 0 through CurrentPlayOffStage are filled from the model.
            for(int i = 0; i <= _cup.CurrentPlayOffStage; i++)
            {
                UpdatePlayOffStageView(_playOffStageMatchViews[i], _cup.PlayOffStages[i].Matches, i);
            }
        }

        private void UpdatePlayOffStageView(IList<MatchView> matchViews, IList<Match<Team>> matchModels, int currentStage)
        {
            // Walks the views, not the models, so each stage's model array must hold at least as
            // many matches as that stage has views. A stage with exactly one match is treated as
            // the final.
            for(int i = 0; i < matchViews.Count; i++)
            {
                UpdateMatchInPlayOffView(matchViews[i], matchModels[i], currentStage, matchModels.Count == 1);
            }
        }

        private void UpdateMatchInPlayOffView(MatchView matchView, Match<Team> matchModel, int currentStage, bool isFinal)
        {
            if(isFinal)
            {
                matchView.Initialize(matchModel, true, _uiController.GetContentProvider);
            }
            else
            {
                matchView.Initialize(matchModel, true, _uiController.GetContentProvider);
                
                // Scores are set here only for stages before the current one.
                if(currentStage != _cup.CurrentPlayOffStage)
                {
                    matchView.SetHomeScore(matchModel.HomeScore);
                    matchView.SetGuestScore(matchModel.GuestScore);
                }

                HighlightUserTeamInMatch(matchView, matchModel);
            }

            matchView.SetHomeTeamIcon(_uiController.GetContentProvider.GetTeamIcon(matchModel.HomeTeam.TeamId));
            matchView.SetGuestTeamIcon(_uiController.GetContentProvider.GetTeamIcon(matchModel.GuestTeam.TeamId));
            matchView.SetMatchResult(matchModel.Result);
            matchView.SetMask(matchModel.Result);
        }

        private void HighlightUserTeamInMatch(MatchView matchView, Match<Team> match)
        {
            // Index 0 highlights the home side and 1 the guest side; both sides are checked
            // independently.
            if(match.HomeTeam.TeamId == _cup.UserTeam.TeamId)
            {
                matchView.HighlightBackground(0);
            }

            if(match.GuestTeam.TeamId == _cup.UserTeam.TeamId)
            {
                matchView.HighlightBackground(1);
            }
        }

        private void SetPlayOffStageViews()
        {
            // Tournaments above Advanced (the half cups) get an extra first stage, so list index i matches
            // PlayOffStages[i].
            if(_cup.CupFeatures.TournamentType > Tournament.Advanced)
            {
                _playOffStageMatchViews.Add(_playOffView.FirstPlayOffStageMatchViews);
            }
 
            _playOffStageMatchViews.Add(_playOffView.SecondPlayOffStageMatchViews);
            _playOffStageMatchViews.Add(_playOffView.QuaterFinalMatchViews);
            _playOffStageMatchViews.Add(_playOffView.FinalMatchView);

            ActivatePlayOffMatchViews();
        }

        private void ActivatePlayOffMatchViews()
        {
            // Switches on every match view of every stage placed in the list.
            _playOffStageMatchViews.ForEach(v => v.ToList().ForEach(k => k.SetActive(true)));
        }
        
        private void FillPlayOffMatchesList()
        {
            // Replaces the list built by the field initializer, so each Initialize starts empty
            // and SetPlayOffStageViews does not append to an earlier run's stages. The capacity
            // comes from the cup's stage count.
            _playOffStageMatchViews = new List<MatchView[]>(_cup.CupFeatures.PlayOffStagesCount);
        }

        private void UpdateStageIndicators()
        {
            ResetStageIndicators();

            int currentStage = _cup.CurrentPlayOffStage;

            // A stage past the last indicator lights nothing.
            if (currentStage > _stageIndicators.Length - 1)
            {
                return;
            }

            // Example with 5 indicators: on the cup's last play-off stage only indicator 4 is lit.
            // Otherwise stage s lights s and 5 - s - 2, so stage 0 lights 0 and 3, and stage 1
            // lights 1 and 2.
            if(currentStage == _cup.PlayOffStages.Length - 1)
            {
                _stageIndicators[_stageIndicators.Length - 1].SetActive(true);

                return;
            }

            _stageIndicators[currentStage].SetActive(true);
            _stageIndicators[_stageIndicators.Length - currentStage - 2].SetActive(true);
        }

        private void ResetStageIndicators()
        {
            for(int i = 0; i < _stageIndicators.Length; i++)
            {
                _stageIndicators[i].SetActive(false);
            }
        }
    }
}
