/*
 * Drives a player's Animator by setting triggers and integer variant indices: wall defenders get
 * ready and ball-reaction animations, and any pawn can be posed as happy, sad or warming up.
 * Variant indices come from static UniqueRandomAnimationStack pools that every pawn shares, so a
 * variant repeats only after the others in its pool have been drawn, across all pawns together.
 * Initialize must run before any action call. Every Initialize call recreates those static pools
 * and drops what earlier pawns had already drawn.
 */
using Assets.Content.Scripts.Core.Pawn.Utils;
using UnityEngine;

namespace Assets.Content.Scripts.Core.Pawn
{
    /// <summary>
    /// RequireComponent keeps an Animator on the same object, so the GetComponent call in
    /// Initialize finds one.
    /// </summary>
    [RequireComponent(typeof(Animator))]
    public class PawnAnimatorControllerManager : MonoBehaviour
    {
        [SerializeField]
        private PawnRole _pawnRole;

        private Animator _animator;

        private static UniqueRandomAnimationStack _inWallBallReactionAnimationStack;
        private static UniqueRandomAnimationStack _posingHappyAnimationStack;
        private static UniqueRandomAnimationStack _posingWarmUpAnimationStack;
        private static UniqueRandomAnimationStack _inWallReadyAnimationStack;

        public void Initialize()
        {
            _animator = gameObject.GetComponent<Animator>();

            // The counts set the index range for each Animator integer: 0..2 for ball reactions,
            // warm-ups and ready poses, and 0..4 for happy poses.
            _inWallBallReactionAnimationStack = new UniqueRandomAnimationStack(3);
            _posingHappyAnimationStack = new UniqueRandomAnimationStack(5);
            _posingWarmUpAnimationStack = new UniqueRandomAnimationStack(3);
            _inWallReadyAnimationStack = new UniqueRandomAnimationStack(3);
        }

        public float GetAnimationSpeed()
        {
            return _animator.speed;
        }

        public void SetAction(PawnStatus pawnStatus, PawnFinalStatus pawnFinalStatus)
        {
            // Only WallDefender leads to an animation; Forward and Goalkeeper are accepted and do
            // nothing.
            switch (_pawnRole)
            {
                case PawnRole.Forward:
                    break;
                case PawnRole.Goalkeeper:
                    break;
                case PawnRole.WallDefender:
                    SetWallDefenderAction(pawnStatus, pawnFinalStatus);
                    break;
            }
        }

        public void SetPosingAction(PawnPosingType posingType)
        {
            switch (posingType)
            {
                case PawnPosingType.Happy:
                    // The trigger and its variant index are set in the same call, so both are in
                    // place when the Animator next evaluates its transitions.
                    _animator.SetTrigger("isHappy");
                    _animator.SetInteger("happyIndex", _posingHappyAnimationStack.GetAnimationIndex());
                    break;
                case PawnPosingType.Sad:
                    // Sad has no variant index, so it takes no value from any pool.
                    _animator.SetTrigger("isSad");
                    break;
                case PawnPosingType.WarmUp:
                    _animator.SetTrigger("isWarmUp");
                    _animator.SetInteger("warmUpIndex", _posingWarmUpAnimationStack.GetAnimationIndex());
                    break;
            }
        }

        private void SetWallDefenderAction(PawnStatus pawnStatus, PawnFinalStatus pawnFinalStatus)
        {
            switch (pawnStatus)
            {
                case PawnStatus.Ready:
                    _animator.SetTrigger("isReady");
                    _animator.SetInteger("readyIndex", _inWallReadyAnimationStack.GetAnimationIndex());
                    break;
                case PawnStatus.BallReaction:
                    _animator.SetTrigger("isBallReaction");
                    _animator.SetInteger("ballReactionIndex", _inWallBallReactionAnimationStack.GetAnimationIndex());
                    break;
                // A final reaction sets nothing on the Animator for either a win or a loss.
                case PawnStatus.FinalReaction:
                    switch (pawnFinalStatus)
                    {
                        case PawnFinalStatus.Win:
                            break;
                        case PawnFinalStatus.Lose:
                            break;
                    }
                    break;
            }
        }
    }
}
