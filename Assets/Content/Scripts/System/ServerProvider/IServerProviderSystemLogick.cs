/*
 * The server provider as the application sees it: starting it, and whether it works offline.
 */
namespace Assets.Content.Scripts.System.ServerProvider
{
    public interface IServerProviderSystemLogick
    {
        bool IsOffline { get; }

        void Initialize();
    }
}
