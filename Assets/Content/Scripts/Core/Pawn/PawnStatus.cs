/*
 * The animation state of a player model during a free kick: idle, ready for the kick, reacting
 * to the ball, and reacting to the end of the match.
 */
namespace Assets.Content.Scripts.Core.Pawn
{
    public enum PawnStatus
    {
        Idle,
        Ready,
        BallReaction,
        FinalReaction
    }
}
