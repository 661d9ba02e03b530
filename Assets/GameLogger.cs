/*
 * Wraps Unity's Debug.Log so that messages print only while the static enableLogs flag is true; it
 * starts false, so logging stays off until something sets it.
 */
using UnityEngine;
using UnityEngine.Assertions;

public static class GameLogger
{
    public static bool enableLogs = false;

    public static void WriteLog(object message)
    {
        if ( enableLogs )
        {
            Debug.Log(message);
        }
    }

    public static void WriteLog(object message, Object context)
    {
        if ( enableLogs )
        {
            Debug.Log(message, context);
        }
    }
}
