/*
 * Plays a kick on the attached Animator and moves the object through a list of path transforms,
 * one point per frame, in a coroutine started from Awake.
 */
using Holoville.HOTween;
using System.Collections;
using UnityEngine;

public class CustomRootMotion : MonoBehaviour {

    [SerializeField]
    private AnimationCurve _animCurve;
    [SerializeField]
    private Transform _towardsTargetTransform;
    [SerializeField]
    private Transform _backwardsTargetTransform;
    [SerializeField]
    private Transform[] _pathTransforms;

    private Transform _thisTransform;
    private Animator _thisAnimator;

    [SerializeField]
    private float _towardsSpeed = 2.0f;
    [SerializeField]
    private float _backwardsSpeed = 0.9f;

    [SerializeField]
    private Vector3 _direction = Vector3.zero;

    private void Awake() {
        _thisTransform = GetComponent<Transform>();
        // An Animator must be on the same object, or the trigger call in StartMotion fails.
        _thisAnimator = GetComponent<Animator>();
        _direction = _thisTransform.forward;

        StartMotion();

        HOTween.Init();
    }

    private void StartMotion() {
        // The name must match a trigger parameter in the Animator controller, or the kick never
        // starts.
        _thisAnimator.SetTrigger("isKick");

        
        StartCoroutine(MotionCoroutine());
    }

    private IEnumerator MotionCoroutine() {
        for (int i = 0; i < _pathTransforms.Length; i++) {
            float t = i / 1f;
            _thisTransform.position = (1 - t) * (1 - t) * _pathTransforms[i].position +
                                2 * (1 - t) * t * _pathTransforms[i].position +
                                t * t * _pathTransforms[i].position;

            // Waiting for the end of the frame makes each pass set the position once per rendered
            // frame, so four path points take four frames.
            yield return new WaitForEndOfFrame();
        }
    }
}
