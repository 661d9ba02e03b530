/*
 * The kind of competition the player has chosen. Cup is the older name of CupMode and stands for
 * the same value.
 */
namespace Assets.Content.Scripts.System
{
    public enum GameMode
    {
        Ordinary,
        CupMode,
        Cup = CupMode
    }
}
