/*
 * Stand-in for Firebase Analytics: an event is logged as a line instead of being sent.
 */
using UnityEngine;

namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        public static void LogEvent(string name)
        {
            Debug.Log("Firebase event: " + name);
        }
    }
}
