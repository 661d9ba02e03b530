/*
 * Stand-in for Unity's RectTransform: the transform of a UI object. anchoredPosition is kept as
 * the x and y of the local position.
 */
namespace UnityEngine
{
    public sealed class RectTransform : Transform
    {
        internal RectTransform()
        {
        }

        public Vector2 anchoredPosition
        {
            get { return new Vector2(localPosition.x, localPosition.y); }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }
    }
}
