/*
 * Stand-in for Unity's SceneManager: loading a scene by name is scheduled for the end of the
 * frame through EngineHost, whose host registered each scene's builder.
 */
namespace UnityEngine.SceneManagement
{
    public class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            EngineHost.LoadScene(sceneName);
        }
    }
}
