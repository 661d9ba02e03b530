/*
 * Stand-in for Unity Ads' ShowOptions: the callback told how a shown ad ended.
 */
using System;

namespace UnityEngine.Advertisements
{
    public class ShowOptions
    {
        private Action<ShowResult> _resultCallback;

        public Action<ShowResult> resultCallback
        {
            get { return _resultCallback; }
            set { _resultCallback = value; }
        }
    }
}
