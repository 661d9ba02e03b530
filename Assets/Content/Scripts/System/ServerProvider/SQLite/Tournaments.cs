/*
 * Read-only tournament record with a row id, a tournament id and a name. The constructors are the
 * only way to set them; the parameterless one gives -1 ids and an empty name.
 */
using UnityEngine;

namespace Assets.Content.Scripts.System.ServerProvider.SQLite {
    public class Tournaments {

        private int _id;
        private int _tournamentId;
        private string _name;

        public Tournaments () {
            _id = -1;
            _tournamentId = -1;
            _name = string.Empty;
        }

        /// <summary>
        /// Id and TournamentId are kept apart, so one cannot stand in for the other.
        /// </summary>
        public Tournaments ( int id, int tournamentId, string name ) {
            _id = id;
            _tournamentId = tournamentId;
            _name = name;
        }

        public int Id { get { return _id; } }

        public int TournamentId { get { return _tournamentId; } }

        public string Name { get { return _name; } }
    }
}
