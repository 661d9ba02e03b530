/*
 * Stand-in for Unity's Camera: renders nothing. Camera.main is the first enabled camera on an
 * active scene object.
 */
namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                foreach (GameObject gameObject in EngineHost.LiveObjects())
                {
                    Camera camera = gameObject.GetComponent<Camera>();
                    if (camera != null && camera.enabled)
                    {
                        return camera;
                    }
                }
                return null;
            }
        }
    }
}
