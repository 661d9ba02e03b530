/*
 * Stand-in for the Google Mobile Ads SDK's own thread: a hidden object, kept across scenes, that runs
 * the ad callbacks queued for the next frame.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    internal class MobileAdsRunner : MonoBehaviour
    {
        private static MobileAdsRunner _instance;

        private readonly List<Action> _tasks = new List<Action>();

        internal static void NextFrame(Action task)
        {
            if (_instance == null)
            {
                GameObject runner = new GameObject("MobileAdsRunner");
                DontDestroyOnLoad(runner);
                _instance = runner.AddComponent<MobileAdsRunner>();
            }

            _instance._tasks.Add(task);
        }

        private void Update()
        {
            Action[] tasks = _tasks.ToArray();
            _tasks.Clear();
            foreach (Action task in tasks)
            {
                task();
            }
        }
    }
}
