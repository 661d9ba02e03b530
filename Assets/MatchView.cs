/*
 * Shows one fixture in a group list or a play-off bracket cell: both teams' icons and uppercased
 * names, scores, played or unplayed state and a dimmed loser icon. Highlight state lives in the
 * name text colour and in two optional background objects. Each highlight call first clears both
 * sides, so these calls leave at most one name and one background highlighted. Colours and default
 * icons come from the OldUIController singleton.
 */
using System;
using Assets.Content.Scripts.Core.UI;
using Assets.Content.Scripts.System;
using UnityEngine;
using UnityEngine.UI;

public class MatchView : MonoBehaviour, IHighlightable
{
    [SerializeField] private Image _homeTeamIconHolder;
    [SerializeField] private Image _guestTeamIconHolder;
    
    [SerializeField] private Text _homeTeamNameHolder;
    [SerializeField] private Text _guestTeamNameHolder;
    
    [SerializeField] private Image _homeTeamScoreHolder;
    [SerializeField] private Image _guestTeamScoreHolder;
    
    [SerializeField] private Text _unplayedMatchLabelHolder;

    /// <summary>
    /// Texts shown only once a match has a result; SetMatchViewDependingOnResult toggles them
    /// together.
    /// </summary>
    [SerializeField] private Text[] _completedMatchElements;

    [SerializeField] private Text _homeScoreHolder;
    [SerializeField] private Text _guestScoreHolder;
    
    [SerializeField] private GameObject _homeMatchResultMask;
    [SerializeField] private GameObject _guestMatchResultMask;

    [SerializeField] private GameObject _homeTeamHighlightedBackground;
    [SerializeField] private GameObject _guestTeamHighlightedBackground;

    /// <summary>
    /// Icons come from the screen's ContentProvider by team id; short names suit compact bracket
    /// cells.
    /// </summary>
    public void Initialize(Match<Team> match, bool useShortNames, ContentProvider contentProvider)
    {
        var homeTeamName = useShortNames
            ? match.HomeTeam.ShortName
            : match.HomeTeam.Name;
        
        var guestTeamName = useShortNames
            ? match.GuestTeam.ShortName
            : match.GuestTeam.Name;
        
        SetHomeTeamIcon(contentProvider.GetTeamIcon(match.HomeTeam.TeamId));
        SetHomeTeamName(homeTeamName);

        SetGuestTeamIcon(contentProvider.GetTeamIcon(match.GuestTeam.TeamId));
        SetGuestTeamName(guestTeamName);
        
        SetMatchResult(match.Result);
    }

    public void Reset()
    {
        // Reset puts the default icon on both sides, empties the names, writes '-' for scores and
        // switches off the backgrounds; name colours are left as they are.
        SetHomeTeamIcon(OldUIController.Instance.DefaultMatchResultIcon);        
        SetGuestTeamIcon(OldUIController.Instance.DefaultMatchResultIcon);        
        
        SetMatchResult(MatchResult.None);        
        
        // String.Empty rather than null, because the name setters call ToUpper.
        SetHomeTeamName(String.Empty);
        SetGuestTeamName(String.Empty);

        SetMask(MatchResult.None);

        _homeScoreHolder.text = "-";
        _guestScoreHolder.text = "-";

        ResetBackgroundState();
    }

    public void SetActive(bool state)
    {
        // Toggles the whole cell's GameObject, unlike Reset, which only changes its contents.
        gameObject.SetActive(state);
    }

    public void SetHomeTeamIcon(Sprite icon)
    {
        _homeTeamIconHolder.sprite = icon;
    }

    public void SetGuestTeamIcon(Sprite icon)
    {
        _guestTeamIconHolder.sprite = icon;
    }

    public void SetHomeTeamName(string name)
    {
        _homeTeamNameHolder.text = name.ToUpper();
    }

    public void SetGuestTeamName(string name)
    {
        _guestTeamNameHolder.text = name.ToUpper();
    }

    public void SetHomeScore(int value)
    {
        _homeScoreHolder.text = value.ToString();
    }

    public void SetGuestScore(int value)
    {
        _guestScoreHolder.text = value.ToString();
    }

    public void SetMatchViewDependingOnResult(MatchResult matchResult)
    {
        // None counts as unplayed: the unplayed label shows and every completed-match text hides,
        // and any other result does the reverse.
        var matchWasNotPlayed = matchResult == MatchResult.None;

        _unplayedMatchLabelHolder.gameObject.SetActive(matchWasNotPlayed);
        
        for (var i = 0; i < _completedMatchElements.Length; i++)
        {
            _completedMatchElements[i].gameObject.SetActive(!matchWasNotPlayed);
        }
    }

    /// <summary>
    /// Index 0 means the home side and any other index the guest side, the same rule
    /// HighlightBackground and UnHighlight use.
    /// </summary>
    public void Highlight(int index)
    {
        if (index == 0)
        {
            // Clearing both names first keeps the other side from staying highlighted.
            ResetFieldsHighlightState();
            HighlightField(_homeTeamNameHolder);
        }
        else
        {
            ResetFieldsHighlightState();
            HighlightField(_guestTeamNameHolder);
        }
    }

    /// <summary>
    /// The background objects can be unassigned; each is used only when it is there.
    /// </summary>
    public void HighlightBackground(int index)
    {
        ResetBackgroundState();

        if (index == 0)
        {
            // The chosen background is switched on only after ResetBackgroundState has cleared
            // both.
            if (_homeTeamHighlightedBackground)
            {
                _homeTeamHighlightedBackground.SetActive(true);
            }
        }
        else
        {
            if (_guestTeamHighlightedBackground)
            {
                _guestTeamHighlightedBackground.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Unlike Highlight, this touches only the chosen side and sets it to DefaultColor whether or
    /// not it was highlighted.
    /// </summary>
    public void UnHighlight(int index)
    {
        if (index == 0)
        {
            UnHighlightField(_homeTeamNameHolder);            
        }
        else
        {        
            UnHighlightField(_guestTeamNameHolder);
        }
    }

    private void ResetFieldsHighlightState()
    {
        ProcessFieldState(_homeTeamNameHolder);
        ProcessFieldState(_guestTeamNameHolder);
    }

    private void ResetBackgroundState()
    {
        ProccessBackground();
    }

    private void ProcessFieldState(Text field)
    {
        if (IsHighlighted(field))
        {
            UnHighlightField(field);
        }
    }

    private void ProccessBackground()
    {
        // The truthiness check is Unity's object test, so an unassigned or destroyed background is
        // skipped; only active ones are switched off.
        if (_homeTeamHighlightedBackground && _homeTeamHighlightedBackground.activeSelf)
        {
            _homeTeamHighlightedBackground.SetActive(false);
        }
        if (_guestTeamHighlightedBackground && _guestTeamHighlightedBackground.activeSelf)
        {
            _guestTeamHighlightedBackground.SetActive(false);
        }
    }

    /// <summary>
    /// Highlight state is read back from the text colour, so a field given HighlightColor by any
    /// other code also counts as highlighted and gets reset.
    /// </summary>
    private bool IsHighlighted(Graphic field)
    {
        return field.color == OldUIController.Instance.HighlightColor;
    }

    private void HighlightField(Text field)
    {
        field.color = OldUIController.Instance.HighlightColor;
    }

    private void UnHighlightField(Text field)
    {
        field.color = OldUIController.Instance.DefaultColor;
    }

    private void HighlightIcon(Image icon)
    {
        var defaultScale = icon.rectTransform.localScale;
        var highlightFactor = OldUIController.Instance.HighlightIconScaleFactor;

        icon.rectTransform.localScale = new Vector3(defaultScale.x * highlightFactor, defaultScale.y * highlightFactor);
    }

    public void SetMatchResult(MatchResult matchResult)
    {
        if (!_homeTeamScoreHolder || !_guestTeamScoreHolder)
        {

            return;
        }
        if (matchResult == MatchResult.None)
        {

            return;
        }
        if (matchResult == MatchResult.Won)
        {

            return;
        }
        if (matchResult == MatchResult.Draw)
        {

            return;
        }


    }

    public void SetMask(MatchResult matchResult)
    {
        // The losing side's icon is dimmed to alpha 0.4 while keeping its RGB: Won dims the guest
        // icon and Lose dims the home icon, and Draw and None change nothing.
        if (matchResult == MatchResult.Won)
        {
            _guestTeamIconHolder.color = new Color(_guestTeamIconHolder.color.r, _guestTeamIconHolder.color.g, _guestTeamIconHolder.color.b, 0.4f);
        }
        if (matchResult == MatchResult.Lose)
        {
            _homeTeamIconHolder.color = new Color(_homeTeamIconHolder.color.r, _homeTeamIconHolder.color.g, _homeTeamIconHolder.color.b, 0.4f);
        }
        if (matchResult == MatchResult.None)
        {
        }
    }

    private Sprite GetScoreIcon(MatchResult matchResult)
    {
        switch (matchResult)
        {
            case MatchResult.Won:
                return OldUIController.Instance.VictoryMatchResultIcon;
            case MatchResult.Draw:
                return OldUIController.Instance.DrawMatchResultIcon;
            case MatchResult.Lose:
                return OldUIController.Instance.DefeatMatchResultIcon;
            case MatchResult.None:
                return OldUIController.Instance.DefaultMatchResultIcon;
            default:
                throw new ArgumentOutOfRangeException("matchResult", matchResult, null);
        }
    }
}
