/*
 * Keeps one shared instance of manager type T: Instance reuses a cached component, else searches
 * the loaded scenes, and only if none is found builds a new GameObject carrying T that survives
 * scene loads. Each closed type T has its own lock, cache and quitting flag; once any T instance
 * is destroyed, Instance returns null from then on.
 */
using UnityEngine;

namespace Assets.Content.Scripts.System {
	public class Singleton<T> : MonoBehaviour where T : MonoBehaviour {

		private static object _lock = new object();
		private static T _instance;
		private static bool applicationIsQuitting = false;

		/// <summary>  Access singleton instance through this propriety. </summary> 
		public static T Instance {
			get {
				if (applicationIsQuitting) {
					Debug.LogWarning(string.Format("[Singleton][Instance]WARNING: \"{0}\" already destroyed on application quit. Won't create again - returning null.", typeof(T)));
					return null;
				}

				lock (_lock) {
					// The scene search runs only while the cache is empty; later calls return the
					// cached component.
					if (_instance == null) {
						_instance = FindObjectOfType(typeof(T)) as T;

						// With two or more T components present, the first one found is cached and
						// returned, and nothing is created.
						if (FindObjectsOfType(typeof(T)).Length > 1) {
							Debug.LogError("[Singleton][Instance]ERROR: Something went really wrong - there should never be more than 1 singleton! Reopening the scene might fix it.");
							return _instance;
						}

						if (_instance == null) {
							var singletonObject = new GameObject();
							_instance = singletonObject.AddComponent<T>();
							singletonObject.name = string.Format("Singleton_{0}", typeof(T).ToString());

							DontDestroyOnLoad(singletonObject);

							Debug.Log(string.Format("[Singleton][Instance]An instance of {0} is needed in the scene, so \"{1}\" was created with DontDestroyOnLoad.", typeof(T), singletonObject));
						}
						else {
							Debug.Log(string.Format("[Singleton][Instance] Using instance already created: {0}", _instance.gameObject.name));
						}
					}

					return _instance;
				}
			}
		}

		/// <summary> When Unity quits, it destroys objects in a random order. </summary> 
		/// <remarks> http://answers.unity3d.com/questions/55054/unity-quits-destroys-object-randomly.html </remarks>   
		public void OnDestroy() {
			applicationIsQuitting = true;
		}
	}
}
