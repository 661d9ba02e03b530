/*
 * The parts of the server data that are downloaded: the database, the content check and the art,
 * sound and config files. The values are contiguous from 0, in the order of the loading screen's
 * step counts, and the names are the folder names FileManager keeps their files in.
 */
namespace Assets.Content.Scripts.System.ServerProvider
{
    public enum ServerProvideDownloadIndicator
    {
        DataBase,
        CheckContent,
        Arts,
        Sounds,
        Configs
    }
}
