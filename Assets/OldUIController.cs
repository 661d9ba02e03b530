/*
 * Switches the menu between full-screen panels and gives other code shared interface settings
 * through one static instance. Each public Show method hands its inspector-assigned screen to
 * ShowScreen. ShowScreen walks the _screens list, turns on the entries whose Id matches and turns
 * off all others, so only the requested panel stays visible as long as Ids are unique. The unlock
 * window, the unlock button and the group-stage mask are toggled directly and are not part of that
 * walk. Highlight colours and sizes and the match-result sprites are set in the inspector and
 * handed out read-only through properties.
 */
using UnityEngine;
using UnityEngine.UI;

public class OldUIController : MonoBehaviour
{
    /// <summary>
    /// Awake sets this to the first instance; any later copy destroys its own GameObject.
    /// </summary>
    public static OldUIController Instance;

    [Header("Highlight parameters")]
    [SerializeField] private Color _highlightColor;
    [SerializeField] private Color _defaultColor;
    /// <summary>
    /// The font size change and icon scale are only stored and exposed here; nothing in this class
    /// applies them.
    /// </summary>
    [SerializeField] private int _highlightFontSizeDelta = 60;
    [SerializeField] private float _highlightIconScaleFactor = 1.2f;

    [Header("Esential Buttons")]
    [SerializeField] private Button _startPlayOffButton;
    [SerializeField] private Button[] _changeTeamButtons;

    [Header("WinnerTeam Info Holders")]
    [SerializeField] private Image _secondPlaceIconHolder;
    [SerializeField] private Text _secondPlaceNameHolder;
    [SerializeField] private Image _wonIconHolder;
    [SerializeField] private Text _wonNameHolder;
    [SerializeField] private Text _rewardValueHolder;

    [SerializeField] private Image _cupIconHolder;

    [Header("LoseScreen Info")]
    [SerializeField] private CupStatisticsView _cupStatisticsView;
    [SerializeField] private Image _userTeamIconHolder;
    [SerializeField] private Text _userTeamNameHolder;

    [Header("MatchResult Icons")]
    [SerializeField] private Sprite _defaultIcon;
    [SerializeField] private Sprite _victoryIcon;
    [SerializeField] private Sprite _drawIcon;
    [SerializeField] private Sprite _defeatIcon;

    [Header("Screens")]
    [SerializeField] private UIScreen _startScreen;
    [SerializeField] private UIScreen _friendlyMatchScreen;
    [SerializeField] private UIScreen _cupSelectionScreen;
    [SerializeField] private UIScreen _leageSelectionScreen;
    [SerializeField] private UIScreen _leageMainScreen;
    [SerializeField] private UIScreen _teamSelectionScreen;
    [SerializeField] private UIScreen _optionsScreen;
    [SerializeField] private UIScreen _nextMatchScreen;
    [SerializeField] private UIScreen _groupStageScreen;
    [SerializeField] private UIScreen _playOffScreen;
    [SerializeField] private UIScreen _storeScreen;
    [SerializeField] private UIScreen _finalMatchScreen;
    [SerializeField] private UIScreen _loseScreen;
    [SerializeField] private UIScreen _wonScreen;
    [SerializeField] private UIScreen _secondPlaceScreen;
    [SerializeField] private UIScreen _leageMatchResultScreen;

    [Header("CupIcons")]
    [SerializeField] private Sprite[] _cupInResultScreenIcons;
    [SerializeField] private Sprite[] _leageInResultScreenIcons;

    [Header("UnlockWindow")]
    [SerializeField] private GameObject _unlockWindow;
    [SerializeField] private Button _unlockButton;

    [Header("WarningWindows")]
    [SerializeField] private GameObject _newChampWarningWindow;

    [Header("Masks")]
    [SerializeField] private GameObject _groupStageMask;

    /// <summary>
    /// Every screen a Show method can pass must be listed here with a unique Id; a Show call whose
    /// Id matches no entry leaves every listed screen hidden.
    /// </summary>
    [Header("List of Screens")]
    [SerializeField] private UIScreen[] _screens;

    /// <summary>
    /// These read-only pass-throughs let other code use the inspector values without being able to
    /// replace them.
    /// </summary>
    public Button StartPlayOffButton { get { return _startPlayOffButton; } }
    public Sprite DefaultMatchResultIcon { get { return _defaultIcon; } }
    public Sprite VictoryMatchResultIcon { get { return _victoryIcon; } }
    public Sprite DrawMatchResultIcon { get { return _drawIcon; } }
    public Sprite DefeatMatchResultIcon { get { return _defeatIcon; } }
    public Color HighlightColor { get { return _highlightColor; } }
    public Color DefaultColor { get { return _defaultColor; } }
    public int HighlightFontSizeDelta { get { return _highlightFontSizeDelta; } }
    public float HighlightIconScaleFactor { get { return _highlightIconScaleFactor; } }
    public Image CupIconHolder { get { return _cupIconHolder; } }

    public void ShowStartScreen()
    {
        ShowScreen(_startScreen);
    }

    public void ShowFriendlyMatchScreen()
    {
        ShowScreen(_friendlyMatchScreen);
    }

    public void ShowCupSelectionScreen()
    {
        ShowScreen(_cupSelectionScreen);
    }

    public void ShowLeageSelectionScreen()
    {
        ShowScreen(_leageSelectionScreen);
    }

    public void ShowTeamSelectionScreen()
    {
        ShowScreen(_teamSelectionScreen);
    }

    public void ShowOptionsScreen()
    {
        ShowScreen(_optionsScreen);
    }

    public void ShowNextMatchScreen()
    {
        ShowScreen(_nextMatchScreen);
    }

    public void ShowLeageMatchResultScreen()
    {
        ShowScreen(_leageMatchResultScreen);
    }

    public void ShowGroupStageScreen()
    {
        ShowScreen(_groupStageScreen);
    }

    public void ShowLeageMainScreen()
    {
        ShowScreen(_leageMainScreen);
    }

    public void ShowPlayOffScreen()
    {
        ShowScreen(_playOffScreen);
    }

    public void ShowStoreScreen()
    {
        ShowScreen(_storeScreen);
    }

    public void ShowFinalMatchScreen()
    {
        ShowScreen(_finalMatchScreen);
    }

    public void ShowLoseScreen()
    {
        ShowScreen(_loseScreen);
    }

    public void ShowWonScreen()
    {
        ShowScreen(_wonScreen);
    }

    public void ShowSecondPlaceScreen()
    {
        ShowScreen(_secondPlaceScreen);
    }

    /// <summary>
    /// ShowScreen never calls SetActive on the mask itself, so the mask keeps whatever state these
    /// two methods last set.
    /// </summary>
    public void ActivateGroupStageMask()
    {
        _groupStageMask.SetActive(true);
    }

    public void DeactivateGroupStageMask()
    {
        _groupStageMask.SetActive(false);
    }

    public void ShowUnlockWindow()
    {
        _unlockWindow.SetActive(true);
    }

    public void CloseUnlockWindow()
    {
        _unlockWindow.SetActive(false);
    }

    /// <summary>
    /// This sets interactable only, so when state is false the button stays visible but ignores
    /// clicks.
    /// </summary>
    public void SetUnlockButtonActiveState(bool state)
    {
        _unlockButton.interactable = state;
    }
    private void Awake()
    {
        // A destroyed Unity object compares equal to null, so a new instance can take over
        // Instance once the previous one is gone.
        if (Instance == null)
            Instance = this;
        else
            Destroy(this.gameObject);
    }

    /// <summary>
    /// Screens are matched by Id rather than by reference, so the screen passed in only needs the
    /// same Id as a listed entry. Example: with listed Ids 0, 1 and 2 and a screen of Id 1, entries
    /// 0 and 2 are deactivated and entry 1 is activated; if two entries share Id 1, both end up
    /// active.
    /// </summary>
    private void ShowScreen(UIScreen screen)
    {
        for(int i = 0; i < _screens.Length; i++)
        {
            if(_screens[i].Id == screen.Id)
            {
                // SetActive is called only when the active state actually has to change.
                if(!_screens[i].gameObject.activeSelf)
                    _screens[i].gameObject.SetActive(true);
            }
            else
            {
                if (_screens[i].gameObject.activeSelf)
                    _screens[i].gameObject.SetActive(false);
            }
        }
    }
}
