/*
 * Builds objects in the engine stand-in as a scene would hold them: the component is added while
 * the object is inactive, its scene data is set, then the object wakes. Everything made here is
 * destroyed again when the test ends.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Tests.Support
{
    public sealed class SceneObjects : IDisposable
    {
        private readonly List<GameObject> _made = new List<GameObject>();

        public T Make<T>(string name, Action<T> setSceneData = null) where T : Component
        {
            var gameObject = new GameObject(name);
            gameObject.SetActive(false);
            _made.Add(gameObject);
            T component = gameObject.AddComponent<T>();
            if (setSceneData != null)
            {
                setSceneData(component);
            }
            gameObject.SetActive(true);
            return component;
        }

        public GameObject Track(GameObject gameObject)
        {
            _made.Add(gameObject);
            return gameObject;
        }

        public void Dispose()
        {
            foreach (GameObject gameObject in _made)
            {
                if (gameObject != null)
                {
                    Object.Destroy(gameObject);
                }
            }
            EngineHost.Frame();
        }
    }
}
