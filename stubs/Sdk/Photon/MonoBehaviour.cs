/*
 * Stand-in for Photon PUN's Photon.MonoBehaviour: the base of components that get Photon's
 * callbacks (OnConnectedToMaster, OnJoinedLobby, OnJoinedRoom) by name.
 */
namespace Photon
{
    public class MonoBehaviour : UnityEngine.MonoBehaviour
    {
    }
}
