/*
 * Moves this object along a BezierSpline from a coroutine, taking _duration seconds per pass, and
 * stops, wraps around or reverses at the end depending on _mode. Initialize must run before
 * StartWalking because the coroutine writes through the cached _transform. Each StartWalking call
 * starts another coroutine, and all of them share _progress and _goingForward. The public setters
 * move the spline's transform or turn it toward a target, which shifts the whole path.
 */
using System.Collections;
using UnityEngine;

public class SplineWalker : MonoBehaviour {

	[SerializeField]
	private BezierSpline _spline;

	[SerializeField]
	private float _duration;

	[SerializeField]
	private bool _lookForward;

	[SerializeField]
	private SplineWalkerMode _mode;

	private float _progress;

	private bool _goingForward = true;

	private Transform _transform;

	public BezierSpline Spline {
		get {
			return _spline;
		}
	}

	public void Initialize () {
		_transform = transform;
	}

	public void StartWalking () {
		StartCoroutine(WalkCoroutine());
	}

	public void SetSplineParentsPosition ( Vector3 positionValue) {
	    _spline.transform.position = positionValue;
    }

	public void SetSplineParentsRotation (Transform targetTransform) {
	    _spline.transform.LookAt(targetTransform);
    }

	private IEnumerator WalkCoroutine () {
		while (true) {
			if (_goingForward) {
				_progress += Time.deltaTime / _duration;
				// Overshoot is carried over: Loop wraps 1.05 to 0.05, any other mode except Once
				// reflects 1.05 to 0.95 and turns back, and Once resets to 0 so the next
				// StartWalking begins at the start.
				if (_progress > 1f) {
					if (_mode == SplineWalkerMode.Once) {
						_progress = 0f;
						yield break;
					}
					if (_mode == SplineWalkerMode.Loop) {
						_progress -= 1f;
					}
					else {
						_progress = 2f - _progress;
						_goingForward = false;
					}
				}
			}
			else {
				_progress -= Time.deltaTime / _duration;
				if (_progress < 0f) {
					_progress = -_progress;
					_goingForward = true;
				}
			}

			Vector3 position = _spline.GetPoint(_progress);
			_transform.localPosition = position;
			if (_lookForward) {
				_transform.LookAt(position + _spline.GetDirection(_progress));
			}
			yield return new WaitForEndOfFrame();
		}
	}
}
