/*
 * Serializable set of references for the in-match screen: the control and menu canvases, both
 * teams' icons, names and goal counts, and one row of shot markers per team. Each marker shows one
 * of three sprites: scored, missed, or not yet taken. ResetMatchStatistics sets every marker back
 * to not taken, and the Set*Statistics calls then fill one marker per turn.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class InMatchView
{
    [SerializeField] private GameObject _controlCanvas;
    [SerializeField] private GameObject _menuCanvas;
    
    [SerializeField] private Image _userTeamIcon;
    [SerializeField] private Image _aiTeamIcon;
    [SerializeField] private Text _userTeamName;
    [SerializeField] private Text _aiTeamName;
    [SerializeField] private Image[] _userTeamShots;
    [SerializeField] private Image[] _aiTeamShots;
    [SerializeField] private Text _userGoalsCount;
    [SerializeField] private Text _aiGoalsCount;
    
    [SerializeField] private Sprite _shotInGoal;
    [SerializeField] private Sprite _shotMissed;
    [SerializeField] private Sprite _shotAbsend;

    public GameObject ControlCanvas
    {
        get { return _controlCanvas; }
    }

    public GameObject MenuCanvas
    {
        get { return _menuCanvas; }
    }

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
        get { return _userGoalsCount; }
    }

    public Text AIGoalsCount
    {
        get { return _aiGoalsCount; }
    }

    public void ResetMatchStatistics()
    {
        ResetShots(_userTeamShots);
        ResetShots(_aiTeamShots);
    }

    public void SetUserStatistics(bool[] shotInfos, int turn)
    {
        SetShot(_userTeamShots, shotInfos, turn);
    }

    public void SetAIStatistics(bool[] shotInfos, int turn)
    {
        SetShot(_aiTeamShots, shotInfos, turn);
    }

    /// <summary>
    /// Turns past the first TurnsPerMatch wrap around: turn - N*(turn/N) is turn mod N for N turns
    /// per match, so turn N+2 writes marker 2 and reads shotInfos[2]. Both lists need at least
    /// TurnsPerMatch entries, and a negative turn fails on the index.
    /// </summary>
    private void SetShot(IList<Image> shotViews, IList<bool> shotInfos, int turn)
    {
        if (turn > MatchLogic.TurnsPerMatch - 1)
        {
            shotViews[turn - MatchLogic.TurnsPerMatch * (turn / MatchLogic.TurnsPerMatch)].sprite =
                shotInfos[turn - MatchLogic.TurnsPerMatch * (turn / MatchLogic.TurnsPerMatch)]
                    ? _shotInGoal
                    : _shotMissed;
        }
        else
        {
            shotViews[turn].sprite = shotInfos[turn] ? _shotInGoal : _shotMissed;
        }
    }

    private void ResetShots(IList<Image> shotViews)
    {
        // Covers every marker in the row, not just TurnsPerMatch of them.
        for (var i = 0; i < shotViews.Count; i++)
        {
            shotViews[i].sprite = _shotAbsend;
        }
    }
}
