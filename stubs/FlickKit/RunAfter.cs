/*
 * Stand-in for the kit's RunAfter: runs a task after a delay in game time (paused while the game's
 * time scale is 0), on behalf of a game object. removeTasks drops that object's waiting tasks, and a
 * task whose object was destroyed is dropped too.
 */
using System;
using UnityEngine;

public static class RunAfter
{
    public static void runAfter(this GameObject gameObject, Action task, float delay)
    {
        RunAfterRunner.Instance.Add(new RunAfterTask(gameObject, task, delay));
    }

    public static void removeTasks(GameObject gameObject)
    {
        RunAfterRunner.Instance.Remove(gameObject);
    }
}
