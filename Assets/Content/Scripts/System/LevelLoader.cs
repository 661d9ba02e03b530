/*
 * Loads the menu scene and the game scene by the names set on the prefab. Initialize makes this
 * object the static Instance and keeps it across the scene loads it starts.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Assets.Content.Scripts.System
{
    public class LevelLoader : MonoBehaviour
    {
        [SerializeField] private string _menuSceneName = "Menu";
        [SerializeField] private string _gameSceneName = "Game";

        private static LevelLoader _instance;

        public static LevelLoader Instance
        {
            get { return _instance; }
        }

        public void Initialize()
        {
            _instance = this;
            DontDestroyOnLoad(gameObject);
        }

        public void LoadMenu()
        {
            SceneManager.LoadScene(_menuSceneName);
        }

        public void LoadGame()
        {
            SceneManager.LoadScene(_gameSceneName);
        }
    }
}
