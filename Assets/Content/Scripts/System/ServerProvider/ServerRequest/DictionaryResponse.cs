/*
 * Holds the reference tables that one reply returns together: continents and countries as
 * LocatInfo arrays, country-to-continent pairs, teams, languages, localization keys and texts,
 * tournament names, and tournament-to-team pairs. Records refer to one another by integer ids such
 * as keysId, languagesId, countryId, continentId, tournamentsId and teamId rather than by object
 * references, so any joining between the arrays is left to the code that reads them. The
 * parameterless constructor sets every array to length zero, so a reply that omits a table still
 * gives an array that can be looped over without a null check. The full constructor stores
 * whatever it is given, null included.
 */
namespace Assets.Content.Scripts.System.ServerProvider.ServerRequest
{
    using Assets.Content.Scripts.System.ServerProvider.SQLite;

    public class DictionaryResponse : BaseResponse
    {
        /// <summary>
        /// Continents and countries share the LocatInfo type from the SQLite namespace; only the
        /// field they sit in tells them apart.
        /// </summary>
        private LocatInfo[] _continentsList;
        private LocatInfo[] _countrysList;
        /// <summary>
        /// Pairs a country with a continent; the type is ContinentsResponse, although it carries no
        /// error code.
        /// </summary>
        private ContinentsResponse[] _continents;
        private TeamInfo[] _teamsList;
        private LanguagesResponse[] _languagesList;
        private LocalizationKeyResponse[] _localizationKeyList;
        private LocalizationsResponse[] _localizationsList;
        /// <summary>
        /// Tournament names keyed by tournamentsId, while tournamentsList below holds pairs of
        /// tournamentsId and teamId.
        /// </summary>
        private TournamentInfo[] _tournaments;
        private TournamentList[] _tournamentsList;

        public DictionaryResponse()
        {
            _continentsList = new LocatInfo[0];
            _countrysList = new LocatInfo[0];
            _continents = new ContinentsResponse[0];
            _teamsList = new TeamInfo[0];
            _languagesList = new LanguagesResponse[0];
            _localizationKeyList = new LocalizationKeyResponse[0];
            _localizationsList = new LocalizationsResponse[0];
            _tournaments = new TournamentInfo[0];
            _tournamentsList = new TournamentList[0];
        }

        /// <summary>
        /// Arguments are stored in order, without copying or checks; the last one, tournamentLis,
        /// fills tournamentsList.
        /// </summary>
        public DictionaryResponse(int error, LocatInfo[] continentsList, LocatInfo[] countrysList,
            ContinentsResponse[] continents, TeamInfo[] teamsList, LanguagesResponse[] languagesList,
            LocalizationKeyResponse[] localizationKeyList, LocalizationsResponse[] localizationsList, TournamentInfo[] tournaments,
            TournamentList[] tournamentLis) : base(error)
        {
            _continentsList = continentsList;
            _countrysList = countrysList;
            _continents = continents;
            _teamsList = teamsList;
            _languagesList = languagesList;
            _localizationKeyList = localizationKeyList;
            _localizationsList = localizationsList;
            _tournaments = tournaments;
            _tournamentsList = tournamentLis;
        }

        public LocatInfo[] continentsList
        {
            get
            {
                return _continentsList;
            }

            set
            {
                _continentsList = value;
            }
        }

        /// <summary>
        /// The key is spelled countrysList, as here. Newtonsoft matches JSON keys to property
        /// names, so renaming this property would change the key it reads.
        /// </summary>
        public LocatInfo[] countrysList
        {
            get
            {
                return _countrysList;
            }

            set
            {
                _countrysList = value;
            }
        }

        public ContinentsResponse[] continents
        {
            get
            {
                return _continents;
            }

            set
            {
                _continents = value;
            }
        }

        public TeamInfo[] teamsList
        {
            get
            {
                return _teamsList;
            }

            set
            {
                _teamsList = value;
            }
        }

        public LanguagesResponse[] languagesList
        {
            get
            {
                return _languagesList;
            }

            set
            {
                _languagesList = value;
            }
        }

        public LocalizationKeyResponse[] localizationKeyList
        {
            get
            {
                return _localizationKeyList;
            }

            set
            {
                _localizationKeyList = value;
            }
        }

        public LocalizationsResponse[] localizationsList
        {
            get
            {
                return _localizationsList;
            }

            set
            {
                _localizationsList = value;
            }
        }

        public TournamentInfo[] tournaments
        {
            get
            {
                return _tournaments;
            }

            set
            {
                _tournaments = value;
            }
        }

        public TournamentList[] tournamentsList
        {
            get
            {
                return _tournamentsList;
            }

            set
            {
                _tournamentsList = value;
            }
        }
    }
}
