/*
 * The content group a hash request asks about. HashRequest sends the member name as "type", so the
 * names are the wire values.
 */
namespace Assets.Content.Scripts.System.ServerProvider.ServerRequest
{
    public enum HeshType
    {
        All,
        Art,
        Sound,
        Configs
    }
}
