/*
 * Each physics step stores how far the keeper stands along x from the left and right markers, read
 * through the static share.
 */
using UnityEngine;

public class GoalKeeperClone : MonoBehaviour {

	public static GoalKeeperClone share;

	public Transform _pointLeft;
	public Transform _pointRight;
	public float nearDistanceLeft;
	public float nearDistanceRight;

	private Transform cacheTrans;

	void Awake(){
		share = this;
		cacheTrans = transform;
	}

	void FixedUpdate () {
		nearDistanceLeft = Mathf.Abs(_pointLeft.position.x - cacheTrans.position.x);
		nearDistanceRight = Mathf.Abs(_pointRight.position.x - cacheTrans.position.x);
	}
}
