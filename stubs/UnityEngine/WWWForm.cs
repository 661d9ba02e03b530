/*
 * Stand-in for Unity's WWWForm: the text fields of a form that WWW posts.
 */
using System.Collections.Generic;

namespace UnityEngine
{
    public class WWWForm
    {
        private readonly List<KeyValuePair<string, string>> _fields = new List<KeyValuePair<string, string>>();

        internal List<KeyValuePair<string, string>> Fields
        {
            get { return _fields; }
        }

        public void AddField(string fieldName, string value)
        {
            _fields.Add(new KeyValuePair<string, string>(fieldName, value));
        }
    }
}
