/*
 * Stand-in for Unity's local user: sign-in always succeeds as "LocalUser".
 */
using System;

namespace UnityEngine.SocialPlatforms
{
    /// <summary>
    /// Sign-in always succeeds synchronously here; in Unity it depends on the platform.
    /// </summary>
    public class LocalUser : ILocalUser
    {
        private bool _authenticated;

        public bool authenticated
        {
            get { return _authenticated; }
        }

        public string userName
        {
            get { return "LocalUser"; }
        }

        public void Authenticate(Action<bool> callback)
        {
            _authenticated = true;
            callback(true);
        }
    }
}
