/*
 * Stand-in for a season record kept by the game server: its id, name, start and end, and, once
 * it is over, its finalists (teams and players) as the JSON arrays that GetSeasonFinalData sends.
 */
using System;
using Newtonsoft.Json.Linq;

namespace GameServerStandIn
{
    public class Season
    {
        private int _id;
        private string _name;
        private DateTime _start;
        private DateTime _end;
        private JArray _teams;
        private JArray _players;

        public Season(int id, string name, DateTime start, DateTime end, JArray teams, JArray players)
        {
            _id = id;
            _name = name;
            _start = start;
            _end = end;
            _teams = teams;
            _players = players;
        }

        public int Id
        {
            get { return _id; }
        }

        public string Name
        {
            get { return _name; }
        }

        public DateTime Start
        {
            get { return _start; }
        }

        public DateTime End
        {
            get { return _end; }
            set { _end = value; }
        }

        public JArray Teams
        {
            get { return _teams; }
            set { _teams = value; }
        }

        public JArray Players
        {
            get { return _players; }
            set { _players = value; }
        }
    }
}
