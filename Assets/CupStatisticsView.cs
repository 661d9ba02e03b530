/*
 * Serializable holder for the four Text fields that show cup totals of matches, shots, misses and
 * goals. Unity fills the private fields from the inspector, and the properties expose them
 * read-only.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class CupStatisticsView
{
    [SerializeField] private Text _matchesValue;
    [SerializeField] private Text _shotsValue;
    [SerializeField] private Text _missesValue;
    [SerializeField] private Text _goalsValue;

    public Text MatchesValue
    {
        get { return _matchesValue; }
    }

    public Text ShotsValue
    {
        get { return _shotsValue; }
    }

    public Text MissesValue
    {
        get { return _missesValue; }
    }

    public Text GoalsValue
    {
        get { return _goalsValue; }
    }
}
