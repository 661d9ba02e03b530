/*
 * Sends one socket request carrying the string TestData when the scene starts, and logs whatever
 * string comes back through the callback, prefixed with this class's name.
 */
using Assets.Content.Scripts.System.ServerProvider.SocketRequest;
using UnityEngine;

public class TestRoot : MonoBehaviour {

    private SocketRequestManager _socketRequestManager;

    private void Start() {
        _socketRequestManager = new SocketRequestManager();

        _socketRequestManager.SendRequest(TestResponce, "TestData");
    }

    private void TestResponce(string data) {
        Debug.Log(string.Format("[{0}][TestResponce]data = {1}", this.GetType().Name, data));
    }
}
