/*
 * Holds three strings named art, sound and configs, returned with an error code. The parameterless
 * constructor sets each string to empty and leaves error at the BaseResponse default of -1. A JSON
 * reply that lacks one of these keys therefore keeps that default when Newtonsoft builds the
 * object through this constructor.
 */
namespace Assets.Content.Scripts.System.ServerProvider.ServerRequest
{
    public class AllHashResponse : BaseResponse
    {
        private string _art;
        private string _sound;
        private string _configs;

        public AllHashResponse()
        {
            _art = string.Empty;
            _sound = string.Empty;
            _configs = string.Empty;
        }

        /// <summary>
        /// Passes error to BaseResponse and stores the three strings as given, null included.
        /// </summary>
        public AllHashResponse(int error, string art, string sound, string configs) : base(error)
        {
            _art = art;
            _sound = sound;
            _configs = configs;
        }

        public string art
        {
            get
            {
                return _art;
            }

            set
            {
                _art = value;
            }
        }

        public string sound
        {
            get
            {
                return _sound;
            }

            set
            {
                _sound = value;
            }
        }

        public string configs
        {
            get
            {
                return _configs;
            }

            set
            {
                _configs = value;
            }
        }
    }
}
