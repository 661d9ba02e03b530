/*
 * One step of the first download, as the loading screen shows it: which part is loading
 * (Indicator) and how many of its steps are done (Index).
 */
namespace Assets.Content.Scripts.System.ServerProvider
{
    public class DownloadStatus
    {
        private ServerProvideDownloadIndicator _indicator;
        private int _index;

        public DownloadStatus(ServerProvideDownloadIndicator indicator, int index)
        {
            _indicator = indicator;
            _index = index;
        }

        public ServerProvideDownloadIndicator Indicator
        {
            get { return _indicator; }
        }

        public int Index
        {
            get { return _index; }
        }
    }
}
