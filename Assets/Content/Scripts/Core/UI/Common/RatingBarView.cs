/*
 * Serializable plain class, stored as a field of some component, that writes an integer rating as
 * decimal text into its Text field.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Content.Scripts.Core.UI.Common
{
    [Serializable]
    public class RatingBarView
    {
        [SerializeField]
        private Text _ratingValueHolder;

        public Text RatingValueHolder
        {
            get { return _ratingValueHolder; }
        }

        public void SetRatingValue(int value)
        {
            _ratingValueHolder.text = value.ToString();
        }
    }
}
