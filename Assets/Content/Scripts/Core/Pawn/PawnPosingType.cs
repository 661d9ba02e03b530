/*
 * The poses a player model strikes on the screens before and after a match.
 */
namespace Assets.Content.Scripts.Core.Pawn
{
    public enum PawnPosingType
    {
        Happy,
        Sad,
        WarmUp,
        PumpUp,
        HandsUp
    }
}
