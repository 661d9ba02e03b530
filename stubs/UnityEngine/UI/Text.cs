/*
 * Stand-in for Unity's Text: keeps the text shown and its font size (14 by default).
 */
namespace UnityEngine.UI
{
    public class Text : MaskableGraphic
    {
        [SerializeField]
        private string _text = string.Empty;

        [SerializeField]
        private int _fontSize = 14;

        public virtual string text
        {
            get { return _text; }
            set { _text = value; }
        }

        public int fontSize
        {
            get { return _fontSize; }
            set { _fontSize = value; }
        }
    }
}
