/*
 * Stand-in for the kit's ShootRecord: the replayed shot's ball spot, recorded at each kick, and
 * whether a replay runs.
 */
using UnityEngine;

public class ShootRecord : MonoBehaviour
{
    public static ShootRecord share;

    public Vector3 posBallReplay;
    public bool shouldReplay;

    private void Awake()
    {
        share = this;
        Shoot.EventShoot += Record;
    }

    private void OnDestroy()
    {
        Shoot.EventShoot -= Record;
    }

    private void Record()
    {
        posBallReplay = Shoot.share._ball.transform.position;
    }
}
