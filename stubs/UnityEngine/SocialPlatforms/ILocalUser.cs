/*
 * Stand-in for Unity's ILocalUser: the signed-in player and sign-in.
 */
using System;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser : IUserProfile
    {
        bool authenticated { get; }

        void Authenticate(Action<bool> callback);
    }
}
