/*
 * Drives a pawn animator manager through a timed loop after initialising it: Ready at 10 s,
 * BallReaction 5 s later, then a 1 s pause leads back into the 10 s Ready wait, so the cycle
 * repeats every 16 s.
 */
using Assets.Content.Scripts.Core.Pawn;
using System.Collections;
using UnityEngine;

public class TestAnimator : MonoBehaviour {

    [SerializeField]
    private PawnAnimatorControllerManager _controller;

    private void Start() {
        if (_controller != null) {
            _controller.Initialize();
            // Coroutines are started by name, so renaming a method stops the loop without a
            // compile error.
            StartCoroutine("SetReadyCoroutine");
        }
    }

    private IEnumerator SetReadyCoroutine() {
        yield return new WaitForSeconds(10f);

        Debug.Log("PawnStatus.Ready");

        _controller.SetAction(PawnStatus.Ready, PawnFinalStatus.Default);

        StartCoroutine("SetBallReactionCoroutine");
    }

    private IEnumerator SetBallReactionCoroutine() {
        yield return new WaitForSeconds(5f);

        Debug.Log("PawnStatus.BallReaction");

        _controller.SetAction(PawnStatus.BallReaction, PawnFinalStatus.Default);

        StartCoroutine("IdleCoroutine");
    }

    private IEnumerator IdleCoroutine() {
        yield return new WaitForSeconds(1f);

        StartCoroutine("SetReadyCoroutine");
    }
}
