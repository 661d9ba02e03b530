/*
 * Part of the stand-in for the kit's RunAfter: a waiting task, its object and the time left.
 */
using System;
using UnityEngine;

internal class RunAfterTask
{
    private readonly GameObject _owner;
    private readonly Action _task;
    private float _delay;

    public RunAfterTask(GameObject owner, Action task, float delay)
    {
        _owner = owner;
        _task = task;
        _delay = delay;
    }

    public GameObject Owner
    {
        get { return _owner; }
    }

    public Action Task
    {
        get { return _task; }
    }

    public float Delay
    {
        get { return _delay; }
        set { _delay = value; }
    }
}
