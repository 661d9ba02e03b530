/*
 * Stand-in for Photon PUN's PhotonNetwork: there is no server. ConnectUsingSettings connects on the
 * next frame, then the client goes to the master (OnConnectedToMaster), to the lobby (OnJoinedLobby)
 * and, once JoinOrCreateRoom asks for a room, into it (OnJoinedRoom), one step a frame. The callbacks
 * are called by name on every live Photon.MonoBehaviour.
 */
using System.Collections;
using System.Reflection;
using UnityEngine;

public static class PhotonNetwork
{
    private static ClientState _connectionStateDetailed = ClientState.PeerCreated;
    private static bool _connected;
    private static bool _automaticallySyncScene;
    private static string _roomName;

    public static ClientState connectionStateDetailed
    {
        get { return _connectionStateDetailed; }
    }

    public static bool connected
    {
        get { return _connected; }
    }

    public static bool automaticallySyncScene
    {
        get { return _automaticallySyncScene; }
        set { _automaticallySyncScene = value; }
    }

    public static bool ConnectUsingSettings(string gameVersion)
    {
        Debug.Log("Photon: connecting, version " + gameVersion);
        _connectionStateDetailed = ClientState.ConnectingToMasterserver;
        PhotonHandler.Instance.StartCoroutine(Connect());
        return true;
    }

    public static bool JoinOrCreateRoom(string roomName, RoomOptions roomOptions, TypedLobby typedLobby)
    {
        if (_roomName != null)
        {
            Debug.Log("Photon: already joining room " + _roomName);
            return false;
        }

        _roomName = roomName;
        return true;
    }

    private static IEnumerator Connect()
    {
        yield return null;
        _connected = true;
        _connectionStateDetailed = ClientState.ConnectedToMaster;
        SendCallback("OnConnectedToMaster");

        yield return null;
        _connectionStateDetailed = ClientState.JoinedLobby;
        SendCallback("OnJoinedLobby");

        while (_roomName == null)
        {
            yield return null;
        }

        _connectionStateDetailed = ClientState.Joining;
        yield return null;
        _connectionStateDetailed = ClientState.Joined;
        Debug.Log("Photon: joined room " + _roomName);
        SendCallback("OnJoinedRoom");
    }

    private static void SendCallback(string methodName)
    {
        foreach (Object found in Object.FindObjectsOfType(typeof(Photon.MonoBehaviour)))
        {
            MethodInfo method = found.GetType().GetMethod(methodName,
                BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null)
            {
                method.Invoke(found, null);
            }
        }
    }
}
