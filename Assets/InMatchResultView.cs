/*
 * Drives the end-of-match result screen. Initialize sets the outcome title, a points or play-off
 * conclusion, and the current stage text read from the cup singleton, and only then shows the
 * screen; Deactivate hides it again. The team, score, shot, accuracy and reward fields are exposed
 * as properties for callers to fill. Highlighting recolours a name and enlarges its font using the
 * UI controller's shared colours and size delta.
 */
using System;
using Assets.Content.Scripts.Core.UI.Common;
using Assets.Content.Scripts.System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class InMatchResultView : IHighlightable
{
    /// <summary>
    /// The whole screen is shown or hidden through this one root object.
    /// </summary>
    [Header("ResultScreen")]
    [SerializeField] private GameObject _resultScreen;
    
    [Space]
    [SerializeField] private Text _stageInfoHolder;
    
    [Header("Result Title")]
    [SerializeField] private Text _loseTitle;
    [SerializeField] private Text _drawTitle;
    [SerializeField] private Text _resultTitle;
    [SerializeField] private Text _resultConclusion;

    [Header("Teams Stats")]
    [SerializeField] private Image _userTeamIcon;
    [SerializeField] private Image _aiTeamIcon;
    [SerializeField] private Text _userTeamName;
    [SerializeField] private Text _aiTeamName;
    [SerializeField] private Text _userTeamScore;
    [SerializeField] private Text _aiTeamScore;
    
    [Header("Match Statistics")]
    [SerializeField] private Text _homeShotsHolder;
    [SerializeField] private Text _guestShotsHolder;
    [SerializeField] private Text _homeMissesHolder;
    [SerializeField] private Text _guestMissesHolder;
    [SerializeField] private Text _homeAccuracyHolder;
    [SerializeField] private Text _guestAccuracyHolder;

    [Header("Reward")]
    [SerializeField] private Text _rewardValueHolder;
    [SerializeField] private RatingBarView _ratingBarView;

    /// <summary>
    /// Group-stage conclusions are literal text shown as is and do not follow
    /// CupParameters.WinPoints or DrawPoints; the two play-off values are keys into the language
    /// table, not display text.
    /// </summary>
    [Header("Result conclusion")]
    [SerializeField] private string _groupStageWinConclusion = "+3 POINTS";
    [SerializeField] private string _groupStageLoseConclusion = "0 POINTS";
    [SerializeField] private string _groupStageDrawConclusion = "1 POINT";
    [SerializeField] private string _playOffStageWinConclusion = "key80";
    [SerializeField] private string _playOffStageLoseConclusion = "key81";

    public Image UserTeamIcon
    {
        get { return _userTeamIcon; }
    }

    public Image AITeamIcon
    {
        get { return _aiTeamIcon; }
    }

    public Text UserTeamName
    {
        get { return _userTeamName; }
    }

    public Text AITeamName
    {
        get { return _aiTeamName; }
    }

    public Text UserGoalsCount
    {
        get { return _userTeamScore; }
    }

    public Text AIGoalsCount
    {
        get { return _aiTeamScore; }
    }

    public Text HomeShotsHolder
    {
        get { return _homeShotsHolder; }
    }

    public Text GuestShotsHolder
    {
        get { return _guestShotsHolder; }
    }

    public Text HomeMissesHolder
    {
        get { return _homeMissesHolder; }
    }

    public Text GuestMissesHolder
    {
        get { return _guestMissesHolder; }
    }

    public Text HomeAccuracyHolder
    {
        get { return _homeAccuracyHolder; }
    }

    public Text GuestAccuracyHolder
    {
        get { return _guestAccuracyHolder; }
    }

    public Text RewardValueHolder
    {
        get { return _rewardValueHolder; }
    }

    public RatingBarView RatingBarView
    {
        get { return _ratingBarView; }
    }

    /// <summary>
    /// inPlayOff picks which conclusion set is used. The screen is activated last, after every text
    /// is set.
    /// </summary>
    public void Initialize(MatchResult matchResult, bool inPlayOff)
    {
        SetResultTitle(matchResult);
        SetResultConclusion(matchResult, inPlayOff);
        SetStageInfo();

        Activate();
    }

    private void Activate()
    {
        _resultScreen.SetActive(true);
    }

    /// <summary>
    /// Only hides the root object; the texts keep their values until the next Initialize.
    /// </summary>
    public void Deactivate()
    {
        _resultScreen.SetActive(false);
    }

    private void SetStageInfo()
    {
        // CurrentStageInfo comes from the Cup singleton, so Cup.Instance must exist when
        // Initialize runs.
        _stageInfoHolder.text = Cup.Instance.CurrentStageInfo;
    }

    private void SetResultTitle(MatchResult matchResult)
    {
        // Exactly one of the three title texts ends up active for Won, Lose or Draw. None leaves
        // all three as they were, and a value outside the enum throws ArgumentOutOfRangeException.
        switch (matchResult)
        {
            case MatchResult.Won:
                _resultTitle.gameObject.SetActive(true);
                _loseTitle.gameObject.SetActive(false);
                _drawTitle.gameObject.SetActive(false);
                break;
            case MatchResult.Lose:
                _resultTitle.gameObject.SetActive(false);
                _loseTitle.gameObject.SetActive(true);
                _drawTitle.gameObject.SetActive(false);
                break;
            case MatchResult.Draw:
                _resultTitle.gameObject.SetActive(false);
                _loseTitle.gameObject.SetActive(false);
                _drawTitle.gameObject.SetActive(true);
                break;
            case MatchResult.None:
                break;
            default:
                throw new ArgumentOutOfRangeException("matchResult", matchResult, null);
        }
    }

    private void SetResultConclusion(MatchResult matchResult, bool inPlayOff)
    {
        if (!inPlayOff)
        {
            SetGroupStageConclusion(matchResult);
        }
        else
        {
            SetPlayOffConclusion(matchResult);
        }
    }

    private void SetGroupStageConclusion(MatchResult matchResult)
    {
        // Each result maps to its serialized text; None keeps whatever conclusion text is already
        // there.
        switch (matchResult)
        {
            case MatchResult.Won:
                _resultConclusion.text = _groupStageWinConclusion;
                break;
            case MatchResult.Lose:
                _resultConclusion.text = _groupStageLoseConclusion;
                break;
            case MatchResult.Draw:
                _resultConclusion.text = _groupStageDrawConclusion;
                break;
            case MatchResult.None:
                break;
            default:
                throw new ArgumentOutOfRangeException("matchResult", matchResult, null);
        }
    }

    private void SetPlayOffConclusion(MatchResult matchResult)
    {
        // Win and loss texts are looked up by key in the language table on
        // ApplicationController.Instance, so both keys must exist there. Draw and None leave the
        // previous text in place.
        switch (matchResult)
        {
            case MatchResult.Won:
                _resultConclusion.text = ApplicationController.Instance.DataBaseHolder.Languages[_playOffStageWinConclusion];
                break;

            case MatchResult.Lose:
                _resultConclusion.text = ApplicationController.Instance.DataBaseHolder.Languages[_playOffStageLoseConclusion];
                break;
            
            case MatchResult.Draw:
                break;
            
            case MatchResult.None:
                break;

            default:
                throw new ArgumentOutOfRangeException("matchResult", matchResult, null);
        }
    }

    /// <summary>
    /// Highlight adds HighlightFontSizeDelta to the current size and UnHighlight subtracts it, so
    /// calls must come in pairs; two highlights followed by one unhighlight leave the font one
    /// delta larger.
    /// </summary>
    private void HighlightField(Text field)
    {
        field.color = OldUIController.Instance.HighlightColor;
        field.fontSize += OldUIController.Instance.HighlightFontSizeDelta;
    }

    private void UnHighlightField(Text field)
    {
        // Restores the controller's DefaultColor, not the colour the field had before
        // highlighting.
        field.color = OldUIController.Instance.DefaultColor;
        field.fontSize -= OldUIController.Instance.HighlightFontSizeDelta;
    }

    public void Highlight(int index)
    {
        if (index == 0)
        {
            HighlightField(_userTeamName);
        }
        else
        {
            HighlightField(_userTeamName);
        }
    }

    public void UnHighlight(int index)
    {
        if (index == 0)
        {
            UnHighlightField(_userTeamName);
        }
        else
        {
            UnHighlightField(_userTeamName);
        }
    }
}
