/*
 * The direction of the goalkeeper input passed on by EventsHolder. No caller names a direction
 * yet, so it has no members.
 */
namespace Assets.Content.Scripts.Core.Pawn
{
    public enum PawnMoveDirection
    {
    }
}
