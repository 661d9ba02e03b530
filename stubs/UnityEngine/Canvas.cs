/*
 * Stand-in for Unity's Canvas: the root of a UI; keeps the camera it is drawn for.
 */
namespace UnityEngine
{
    public sealed class Canvas : Behaviour
    {
        private Camera _worldCamera;

        public Camera worldCamera
        {
            get { return _worldCamera; }
            set { _worldCamera = value; }
        }
    }
}
