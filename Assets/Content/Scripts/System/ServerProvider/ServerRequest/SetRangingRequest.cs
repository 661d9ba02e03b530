/*
 * Session-bound request carrying a list of TeamRanking entries under the property data; the
 * default list is empty.
 */
namespace Assets.Content.Scripts.System.ServerProvider.ServerRequest
{
    using global::System.Collections.Generic;

    public class SetRangingRequest : SessionRequest
    {
        private List<TeamRanking> _data;

        public SetRangingRequest()
        {
            _data = new List<TeamRanking>();
        }

        /// <summary>
        /// The teamRanking list is stored as given, not copied, so later edits to it change data.
        /// </summary>
        public SetRangingRequest(CallType call, string sessionId, List<TeamRanking> teamRanking) : base(call, sessionId)
        {
            _data = teamRanking;
        }

         public List<TeamRanking> data
        {
            get
            {
                return _data;
            }

            set
            {
                _data = value;
            }
        }
    }
}
