/*
 * Replays the recorded shot: places the ball at its recorded position, resets the demo shot, then
 * after one second moves the camera and starts the shot and goalkeeper replays.
 */
using System.Collections;
using UnityEngine;

public class RecordDebug : MonoBehaviour
{
    public void Replay()
    {
		Shoot.share.BallPositionX = ShootRecord.share.posBallReplay.x;
		Shoot.share.BallPositionZ = ShootRecord.share.posBallReplay.z;
		DemoShoot.share.Reset(false);
		StartCoroutine( _Replay() );
    }
    
	private IEnumerator _Replay()
	{
        yield return new WaitForSeconds(1f);
		CameraManager.share.MoveCameraWhenShoot();
		ShootRecord.share.shouldReplay = true;
		GoalKeeperRecord.share.Replay();
	}

    public void StopReplay()
    {
		ShootRecord.share.shouldReplay = false;
		GoalKeeperRecord.share.StopReplay();
	}
}
