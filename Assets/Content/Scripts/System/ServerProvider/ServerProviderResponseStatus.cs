/*
 * How a request the game sent to the server ended: done (or stored to be sent later), or failed.
 */
namespace Assets.Content.Scripts.System.ServerProvider
{
    public enum ServerProviderResponseStatus
    {
        Done,
        Error
    }
}
