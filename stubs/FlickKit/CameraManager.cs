/*
 * Stand-in for the kit's CameraManager: the camera moves that follow a kick; nothing is drawn, so
 * there is nothing to move.
 */
using UnityEngine;

public class CameraManager : MonoBehaviour
{
    public static CameraManager share;

    private void Awake()
    {
        share = this;
    }

    public void reset()
    {
    }

    public void MoveCameraWhenShoot()
    {
    }
}
