/*
 * The stages of an update of the server data: Start opens the quick loading screen, the middle
 * stages are shown on it in lower case, and End closes it.
 */
namespace Assets.Content.Scripts.System.ServerProvider
{
    public enum ServerDataUpdateStatus
    {
        Start,
        LoadDataBase,
        Authorization,
        End
    }
}
