/*
 * Stand-in for Photon PUN's PhotonHandler: a hidden object, kept across scenes, that runs the
 * connection steps frame by frame.
 */
using UnityEngine;

internal class PhotonHandler : UnityEngine.MonoBehaviour
{
    private static PhotonHandler _instance;

    internal static PhotonHandler Instance
    {
        get
        {
            if (_instance == null)
            {
                GameObject handler = new GameObject("PhotonHandler");
                DontDestroyOnLoad(handler);
                _instance = handler.AddComponent<PhotonHandler>();
            }

            return _instance;
        }
    }
}
