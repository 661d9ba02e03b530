/*
 * Serialized references for the play-off bracket screen: a label for the current stage and one
 * array of MatchView cells per bracket round, four arrays in all, exposed read-only.
 * SetCurrentStageInfo only writes the label text.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayOffView : MonoBehaviour
{
    [SerializeField] private Text _currentStageHolder;
    
    [Space]
    [SerializeField] private MatchView[] _firstPlayOffStageMatchViews;
    [SerializeField] private MatchView[] _secondPlayOffStageMatchViews;
    [SerializeField] private MatchView[] _quaterFinalMatchViews;
    /// <summary>
    /// The final is also an array, so callers index it like the other rounds.
    /// </summary>
    [SerializeField] private MatchView[] _finalMatchView;

    public MatchView[] FirstPlayOffStageMatchViews
    {
        get { return _firstPlayOffStageMatchViews; }
    }

    public MatchView[] SecondPlayOffStageMatchViews
    {
        get { return _secondPlayOffStageMatchViews; }
    }

    public MatchView[] QuaterFinalMatchViews
    {
        get { return _quaterFinalMatchViews; }
    }

    public MatchView[] FinalMatchView
    {
        get { return _finalMatchView; }
    }

    public void SetCurrentStageInfo(string currentStage)
    {
        _currentStageHolder.text = currentStage;
    }
}
