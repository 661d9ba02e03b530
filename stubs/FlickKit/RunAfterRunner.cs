/*
 * Part of the stand-in for the kit's RunAfter: a hidden object, kept across scenes, that counts the
 * waiting tasks down each frame and runs those that are due.
 */
using System.Collections.Generic;
using UnityEngine;

internal class RunAfterRunner : MonoBehaviour
{
    private static RunAfterRunner _instance;

    private readonly List<RunAfterTask> _tasks = new List<RunAfterTask>();

    internal static RunAfterRunner Instance
    {
        get
        {
            if (_instance == null)
            {
                GameObject runner = new GameObject("RunAfterRunner");
                DontDestroyOnLoad(runner);
                _instance = runner.AddComponent<RunAfterRunner>();
            }

            return _instance;
        }
    }

    internal void Add(RunAfterTask task)
    {
        _tasks.Add(task);
    }

    internal void Remove(GameObject owner)
    {
        _tasks.RemoveAll(task => task.Owner == owner);
    }

    private void Update()
    {
        foreach (RunAfterTask task in _tasks.ToArray())
        {
            // A task that ran earlier in this frame may have removed this one.
            if (!_tasks.Contains(task))
            {
                continue;
            }

            if (task.Owner == null)
            {
                _tasks.Remove(task);
                continue;
            }

            task.Delay -= Time.deltaTime;
            if (task.Delay <= 0f)
            {
                _tasks.Remove(task);
                task.Task();
            }
        }
    }
}
