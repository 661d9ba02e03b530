/*
 * Raises the static OnMenuSceneLoaded event on Start when any handler has subscribed.
 */
using System;
using UnityEngine;
public class CompetitionActivator:MonoBehaviour
{
    public static event Action OnMenuSceneLoaded;

    void Start()
    {
        if(OnMenuSceneLoaded!=null)
        OnMenuSceneLoaded();

    }

}
