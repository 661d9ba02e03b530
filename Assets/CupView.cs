/*
 * Serializable bundle of the cup screen's parts: a title label plus the current match, group table
 * and play-off bracket views, which callers reach through read-only properties. SetCupTitle writes
 * straight into the title label.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class CupView
{
    [SerializeField] private Text _titleHolder;
    [SerializeField] private MatchView _currentMatchView;
    [SerializeField] private GroupView _groupView;
    [SerializeField] private PlayOffView _playOffView;

    public MatchView Match
    {
        get { return _currentMatchView; }
    }

    public GroupView Group
    {
        get { return _groupView; }
    }

    public PlayOffView PlayOff
    {
        get { return _playOffView; }
    }

    public void SetCupTitle(string title)
    {
        _titleHolder.text = title;
    }
}
