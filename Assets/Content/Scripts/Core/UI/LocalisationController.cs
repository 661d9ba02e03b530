/*
 * Localizes the Text on the same GameObject. Initialize looks up the serialized key in the
 * Languages dictionary of ApplicationController's database holder and writes the translated
 * string. An empty key, or one missing from the dictionary, only logs an error and leaves the text
 * unchanged. RequireComponent guarantees a Text component is there to fetch.
 */
using UnityEngine;
using UnityEngine.UI;

using Assets.Content.Scripts.System;


namespace Assets.Content.Scripts.Core.UI
{
    [RequireComponent(typeof(Text))]
    public class LocalisationController : MonoBehaviour
    {
        [SerializeField] private string _key;

        private Text _text;

        private void Start()
        {
        }

        public void Initialize()
        {
            UIController currentUIController = GetComponentInParent<UIController>();

            if (!string.IsNullOrEmpty(_key))
            {
                _text = GetComponent<Text>();

                if(Singleton<ApplicationController>.Instance.DataBaseHolder.Languages.ContainsKey(_key))
                {
                    _text.text = Singleton<ApplicationController>.Instance.DataBaseHolder.Languages[_key];
                }
                else
                {
                    Debug.LogError(string.Format("[{0}][Initialize]Key - '{1}' not contains!", this.GetType().Name, _key));
                }
            }
            else
            {
                Debug.LogError(string.Format("[{0}][Initialize]Key is Empty!", this.GetType().Name));
            }
        }
    }
}
