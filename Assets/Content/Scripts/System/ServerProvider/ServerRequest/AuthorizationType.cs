/*
 * The kind of identity a login names. Authorization sends the member name as "type", so the names
 * are the wire values.
 */
namespace Assets.Content.Scripts.System.ServerProvider.ServerRequest
{
    public enum AuthorizationType
    {
        Facebook,
        Mobile,
        Login
    }
}
