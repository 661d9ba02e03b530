/*
 * What a football player model does on the pitch: the kicker, a defender in the wall, or the
 * goalkeeper. The value is set on the pawn, so it is kept as it is.
 */
namespace Assets.Content.Scripts.Core.Pawn
{
    public enum PawnRole
    {
        Forward,
        WallDefender,
        Goalkeeper
    }
}
