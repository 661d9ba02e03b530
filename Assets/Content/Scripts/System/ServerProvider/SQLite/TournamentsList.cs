/*
 * Read-only link record tying a tournament id to a team id under its own row id. All three default
 * to -1 and can only be set through the constructor.
 */
using UnityEngine;

namespace Assets.Content.Scripts.System.ServerProvider.SQLite {
    public class TournamentsList {

        private int _id;
        private int _tournamentId;
        private int _teamId;

        public TournamentsList () {
            _id = -1;
            _tournamentId = -1;
            _teamId = -1;
        }

        public TournamentsList ( int id, int tournamentId, int teamId ) {
            _id = id;
            _tournamentId = tournamentId;
            _teamId = teamId;
        }

        public int Id { get { return _id; } }

        public int TournamentId { get { return _tournamentId; } }

        public int TeamId { get { return _teamId; } }
    }
}
