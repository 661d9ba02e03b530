/*
 * Stand-in for Unity's player loop: the frame loop, driven by a host (a player program or a
 * test). It keeps the objects, the coroutines, the objects waiting to be destroyed and the
 * registered scene builders. One Frame: time moves on, pending Starts, coroutines, Update, FixedUpdate (once per
 * fixed step of scaled time) with the coroutines waiting for it, end-of-frame coroutines, then
 * destruction with OnDestroy, then a pending scene load (every root object not kept by
 * DontDestroyOnLoad is destroyed and the scene's builder is called).
 */
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class EngineHost
    {
        private static readonly List<GameObject> _objects = new List<GameObject>();
        private static readonly List<Coroutine> _coroutines = new List<Coroutine>();
        private static readonly List<Object> _toDestroy = new List<Object>();
        private static readonly Dictionary<string, Action> _scenes = new Dictionary<string, Action>();
        private static string _pendingScene;
        private static float _frameStep = 0.02f;
        private static double _fixedTimeOwed;

        /// <summary>Unscaled seconds one frame lasts (0.02 by default).</summary>
        public static float FrameStep
        {
            get { return _frameStep; }
            set { _frameStep = value; }
        }

        /// <summary>Registers the code that builds a scene's objects when the scene of that name is loaded.</summary>
        public static void RegisterScene(string name, Action builder)
        {
            _scenes[name] = builder;
        }

        /// <summary>Schedules the scene to load at the end of the frame; an unknown name logs Unity's error and does nothing.</summary>
        public static void LoadScene(string name)
        {
            if (!_scenes.ContainsKey(name))
            {
                Debug.LogError(string.Format("Scene '{0}' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.", name));
                return;
            }
            _pendingScene = name;
        }

        public static void Frame()
        {
            Time.Advance(_frameStep);
            CallStarts();
            StepCoroutines(coroutine => coroutine.IsWaitingForFrame);
            Send("Update");
            _fixedTimeOwed += Time.deltaTime;
            while (Time.fixedDeltaTime > 0f && _fixedTimeOwed >= Time.fixedDeltaTime - 1E-06)
            {
                _fixedTimeOwed -= Time.fixedDeltaTime;
                Time.InFixedStep = true;
                Send("FixedUpdate");
                StepCoroutines(coroutine => coroutine.IsWaitingForFixedUpdate);
                Time.InFixedStep = false;
            }
            StepCoroutines(coroutine => coroutine.IsWaitingForEndOfFrame);
            DestroyScheduled();
            if (_pendingScene != null)
            {
                LoadPendingScene();
            }
        }

        /// <summary>Runs as many frames as the seconds last at FrameStep each (unscaled).</summary>
        public static void Run(float seconds)
        {
            int frames = (int)Math.Ceiling(seconds / _frameStep - 1E-04);
            for (int i = 0; i < frames; i++)
            {
                Frame();
            }
        }

        /// <summary>
        /// A template object kept out of the scene: its components get no messages, it is not
        /// found by FindObjectOfType and it survives scene loads. Instantiate clones it into the scene.
        /// </summary>
        public static GameObject CreatePrefab(string name)
        {
            return new GameObject(name, true, false);
        }

        /// <summary>
        /// Fills again the serialized fields of a component that are still null, as on
        /// AddComponent: a host that sized an array leaves its plain-class elements to this.
        /// </summary>
        public static void FillSerializedFields(Component component)
        {
            FieldFiller.Fill(component);
        }

        internal static void Register(GameObject gameObject)
        {
            _objects.Add(gameObject);
        }

        /// <summary>The scene's objects that are alive and active in the hierarchy, oldest first.</summary>
        internal static List<GameObject> LiveObjects()
        {
            List<GameObject> live = new List<GameObject>();
            foreach (GameObject gameObject in _objects)
            {
                if (!gameObject.IsDestroyed && gameObject.activeInHierarchy)
                {
                    live.Add(gameObject);
                }
            }
            return live;
        }

        internal static void ScheduleDestroy(Object obj)
        {
            _toDestroy.Add(obj);
        }

        internal static void AddCoroutine(Coroutine coroutine)
        {
            _coroutines.Add(coroutine);
        }

        internal static void StopCoroutinesOf(GameObject gameObject)
        {
            foreach (Coroutine coroutine in _coroutines)
            {
                if (ReferenceEquals(coroutine.Owner.gameObject, gameObject))
                {
                    coroutine.Stop();
                }
            }
        }

        private static void CallStarts()
        {
            foreach (MonoBehaviour behaviour in ActiveBehaviours())
            {
                if (behaviour.IsAwake && !behaviour.IsStarted && behaviour.enabled && behaviour.gameObject.activeInHierarchy)
                {
                    behaviour.IsStarted = true;
                    MessageSender.Send(behaviour, "Start");
                }
            }
        }

        private static void Send(string message)
        {
            foreach (MonoBehaviour behaviour in ActiveBehaviours())
            {
                if (behaviour.IsStarted && behaviour.enabled && !behaviour.IsDestroyed && behaviour.gameObject.activeInHierarchy)
                {
                    MessageSender.Send(behaviour, message);
                }
            }
        }

        private static List<MonoBehaviour> ActiveBehaviours()
        {
            List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
            foreach (GameObject gameObject in LiveObjects())
            {
                foreach (Component component in gameObject.Components)
                {
                    MonoBehaviour behaviour = component as MonoBehaviour;
                    if (behaviour != null)
                    {
                        behaviours.Add(behaviour);
                    }
                }
            }
            return behaviours;
        }

        private static void StepCoroutines(Func<Coroutine, bool> isDue)
        {
            foreach (Coroutine coroutine in new List<Coroutine>(_coroutines))
            {
                if (!coroutine.IsFinished && isDue(coroutine))
                {
                    coroutine.Resume();
                }
            }
            _coroutines.RemoveAll(coroutine => coroutine.IsFinished);
        }

        private static void DestroyScheduled()
        {
            while (_toDestroy.Count > 0)
            {
                List<Object> batch = new List<Object>(_toDestroy);
                _toDestroy.Clear();
                foreach (Object obj in batch)
                {
                    DestroyNow(obj);
                }
            }
            _objects.RemoveAll(gameObject => gameObject.IsDestroyed);
            _coroutines.RemoveAll(coroutine => coroutine.IsFinished);
        }

        private static void DestroyNow(Object obj)
        {
            if (obj.IsDestroyed)
            {
                return;
            }
            GameObject gameObject = obj as GameObject;
            Component component = obj as Component;
            if (gameObject != null)
            {
                DestroyHierarchy(gameObject);
            }
            else if (component is Transform)
            {
                Debug.LogError("Can't destroy Transform component of '" + component.name + "'.");
            }
            else if (component != null)
            {
                SendOnDestroy(component);
                component.gameObject.RemoveComponent(component);
                component.MarkDestroyed();
            }
            else
            {
                obj.MarkDestroyed();
            }
        }

        /// <summary>OnDestroy for every woken behaviour of the hierarchy (parents first), then all of it dies.</summary>
        private static void DestroyHierarchy(GameObject root)
        {
            List<GameObject> hierarchy = root.transform.Hierarchy();
            foreach (GameObject gameObject in hierarchy)
            {
                foreach (Component component in new List<Component>(gameObject.Components))
                {
                    SendOnDestroy(component);
                }
            }
            Transform parent = root.transform.parent;
            if (parent != null)
            {
                parent.RemoveChild(root.transform);
            }
            foreach (GameObject gameObject in hierarchy)
            {
                foreach (Component component in gameObject.Components)
                {
                    component.MarkDestroyed();
                }
                gameObject.MarkDestroyed();
            }
        }

        private static void SendOnDestroy(Component component)
        {
            MonoBehaviour behaviour = component as MonoBehaviour;
            if (behaviour != null && behaviour.IsAwake)
            {
                MessageSender.Send(behaviour, "OnDestroy");
            }
        }

        private static void LoadPendingScene()
        {
            string name = _pendingScene;
            _pendingScene = null;
            foreach (GameObject gameObject in new List<GameObject>(_objects))
            {
                if (!gameObject.IsDestroyed && gameObject.transform.parent == null && !gameObject.IsTemplate && !gameObject.KeptOnLoad)
                {
                    DestroyHierarchy(gameObject);
                }
            }
            DestroyScheduled();
            _scenes[name]();
        }
    }
}
