/*
 * Connects to Photon when the object starts and joins or creates the shared room "room1". While
 * connecting, a coroutine logs the detailed connection state once per frame. Photon calls the join
 * callbacks by name, and a room join is requested after the master server connects and also after
 * a lobby is joined.
 */
using System.Collections;
using UnityEngine;

namespace Assets.Content.Scripts.System.PhotonManager
{
  public class NetworckController : Photon.MonoBehaviour
  {
    [SerializeField]
    private string _serviseVersion;
    [SerializeField]
    private string _roomName;
    private string _uiStatus;
    private RoomInfo[] _roomList;

    private void Start()
    {
      // An empty or unassigned inspector value falls back to "1.0", so a version string is always
      // sent.
      if (string.IsNullOrEmpty(this._serviseVersion))
        this._serviseVersion = "1.0";
      // The coroutine starts before the connect call, so the first logged state is the one before
      // connecting.
      this.StartCoroutine(this.CheckNetworckConnection());
      PhotonNetwork.ConnectUsingSettings(this._serviseVersion);
      PhotonNetwork.automaticallySyncScene = true;
    }

    public void OnJoinedLobby()
    {
      Debug.Log(string.Format("[{0}][OnJoinedLobby]Enter Method", this.GetType().Name));
      // The room name is fixed here, and no room options or lobby are given, so Photon's defaults
      // apply.
      PhotonNetwork.JoinOrCreateRoom("room1", null, null);
    }

    private void OnJoinedRoom()
    {
      Debug.Log(string.Format("[{0}][OnJoineRoom]Enter Method", this.GetType().Name));
    }

    private void OnConnectedToMaster()
    {
      Debug.Log(string.Format("[{0}][OnConnectedToMaster]Enter Method", this.GetType().Name));
      PhotonNetwork.JoinOrCreateRoom("room1", null, null);
    }

    private IEnumerator CheckNetworckConnection()
    {
      Debug.Log(string.Format("[{0}][CheckNetworckConnection]Enter Method", this.GetType().Name));
      // The loop checks once per frame and stops at the first frame where connected is true.
      while (!PhotonNetwork.connected)
      {
        Debug.Log(string.Format("[{0}][CheckNetworckConnection]State: {1}", this.GetType().Name, PhotonNetwork.connectionStateDetailed.ToString()));
        yield return null;
      }
    }
  }
}
