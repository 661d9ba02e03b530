/*
 * Serializable view references for one group table: its label, the current match-number text and
 * one row view per team. The row array starts with CupParameters.TeamsInGroup entries, but an
 * array saved in the inspector replaces that default.
 */
using UnityEngine;
using UnityEngine.UI;

public class GroupView : MonoBehaviour
{
    [SerializeField] private Text _groupLabel;
    [SerializeField] private Text _currentGroupMatchNumber;
    [SerializeField] private TeamInGroupView[] _teamsInGroup = new TeamInGroupView[CupParameters.TeamsInGroup];
    
    public TeamInGroupView[] TeamsInGroup
    {
        get
        {
            return _teamsInGroup;
        }
    }

    public Text CurrentGroupMatchNumber
    {
        get { return _currentGroupMatchNumber; }
    }

    public Text GroupLabel
    {
        get { return _groupLabel; }
    }
}
