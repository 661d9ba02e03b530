/*
 * The kind of a downloaded content file, stored in the database by member name.
 */
namespace Assets.Content.Scripts.System.ServerProvider.SQLite
{
    public enum DataPoolType
    {
        Art,
        Sound,
        Configs
    }
}
