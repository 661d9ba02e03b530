/*
 * Holds a season id and three counts named days, hours and minutes, with the error code from
 * BaseResponse. All four values default to -1.
 */
namespace Assets.Content.Scripts.System.ServerProvider.ServerRequest
{
    public class SeasonEndTimeResponse : BaseResponse
    {
        private int _seasonId;
        private int _days;
        private int _hours;
        private int _minutes;

        public SeasonEndTimeResponse()
        {
            // A reply that omits a field leaves -1 there, so a reader should check for it before
            // showing a count.
            _seasonId = -1;
            _days = -1;
            _hours = -1;
            _minutes = -1;
        }

        /// <summary>
        /// This constructor has no error argument, so error stays at the base default of -1.
        /// </summary>
        public SeasonEndTimeResponse(int seasonId, int days, int hours, int minutes)
        {
            _seasonId = seasonId;
            _days = days;
            _hours = hours;
            _minutes = minutes;
        }

        public int seasonId
        {
            get
            {
                return _seasonId;
            }

            set
            {
                _seasonId = value;
            }
        }

        public int days
        {
            get
            {
                return _days;
            }

            set
            {
                _days = value;
            }
        }

        public int hours
        {
            get
            {
                return _hours;
            }

            set
            {
                _hours = value;
            }
        }

        public int minutes
        {
            get
            {
                return _minutes;
            }

            set
            {
                _minutes = value;
            }
        }
    }
}
