/*
 * Stand-in for Unity's IUserProfile: a player's name.
 */
namespace UnityEngine.SocialPlatforms
{
    public interface IUserProfile
    {
        string userName { get; }
    }
}
