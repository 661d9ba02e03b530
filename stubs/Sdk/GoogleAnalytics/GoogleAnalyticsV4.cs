/*
 * Stand-in for the Google Analytics v4 plugin's GoogleAnalyticsV4 component: the object sets the
 * shared instance when it wakes, and a screen view is logged as a line instead of being sent.
 */
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
    public static GoogleAnalyticsV4 instance;

    private void Awake()
    {
        instance = this;
    }

    public void LogScreen(string title)
    {
        Debug.Log("Google Analytics screen: " + title);
    }
}
