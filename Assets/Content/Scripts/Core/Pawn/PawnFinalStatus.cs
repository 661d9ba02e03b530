/*
 * How a player model reacts at the end of a match: no reaction, won or lost.
 */
namespace Assets.Content.Scripts.Core.Pawn
{
    public enum PawnFinalStatus
    {
        Default,
        Win,
        Lose
    }
}
