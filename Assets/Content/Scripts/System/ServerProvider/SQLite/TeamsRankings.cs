/*
 * Holds one team's ranking row: its id, name, ranking, team id, short name and difficulty, marked
 * serializable. The parameterless constructor fills every int with -1 and both strings with empty.
 * The other constructor copies its arguments as given. Every property reads or writes its field
 * directly, so any value can be set later.
 */
using System;
using UnityEngine;

namespace Assets.Content.Scripts.System.ServerProvider.SQLite {

    [Serializable]
    public class TeamsRankings {

        private int _id;
        private string _name;
        private int _ranking;
        private int _teamId;
        private string _shortName;
        private int _difficulty;

        /// <summary>
        /// Uses -1 and empty strings instead of 0 and null, so Name and ShortName on a default
        /// instance never return null.
        /// </summary>
        public TeamsRankings () {
            _id = -1;
            _name = string.Empty;
            _ranking = -1;
            _teamId = -1;
            _shortName = string.Empty;
            _difficulty = -1;
        }

        /// <summary>
        /// Arguments are stored unchecked, so a null name or negative ranking passes through as is.
        /// </summary>
        public TeamsRankings ( int id, string name, int ranking, int teamId, string shortName, int difficulty ) {
            _id = id;
            _name = name;
            _ranking = ranking;
            _teamId = teamId;
            _shortName = shortName;
            _difficulty = difficulty;
        }

        public int Id {
            get { return _id; }
            set { _id = value; }
        }

        public string Name {
            get { return _name; }
            set { _name = value; }
        }

        public int Ranking {
            get { return _ranking; }
            set { _ranking = value; }
        }

        public int TeamId {
            get { return _teamId; }
            set { _teamId = value; }
        }

        public string ShortName {
            get { return _shortName; }
            set { _shortName = value; }
        }

        public int Difficulty {
            get { return _difficulty; }
            set { _difficulty = value; }
        }
    }
}
