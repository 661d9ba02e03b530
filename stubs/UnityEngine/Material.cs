/*
 * Stand-in for Unity's Material: a blank material that keeps its main texture and that texture's
 * offset and scale (1, 1 by default).
 */
namespace UnityEngine
{
    public class Material : Object
    {
        private Texture _mainTexture;
        private Vector2 _mainTextureOffset;
        private Vector2 _mainTextureScale = new Vector2(1f, 1f);

        public Texture mainTexture
        {
            get { return _mainTexture; }
            set { _mainTexture = value; }
        }

        public Vector2 mainTextureOffset
        {
            get { return _mainTextureOffset; }
            set { _mainTextureOffset = value; }
        }

        public Vector2 mainTextureScale
        {
            get { return _mainTextureScale; }
            set { _mainTextureScale = value; }
        }
    }
}
