/*
 * Holds scene references for the tutorial: Initialize forwards to the tutorial screen, and the
 * Show methods only activate their objects, never hiding them.
 */
using System;
using Assets.Content.Scripts.Core.UI.Screens.Tutorial;
using UnityEngine;

[Serializable]
public class TutorialView  {
    [SerializeField] private GameObject _shotExample;
    [SerializeField] private GameObject _goalkeeperControls;
    [SerializeField] private TutorialScreen _tutorialScreen;

    public void Initialize() {
         _tutorialScreen.Initialize();
    }

    public void ShowShotWindow() {
        _shotExample.SetActive(true);
    }

    public void ShowGoalkeeperControlsExample() {
        _goalkeeperControls.SetActive(true);
    }
}
