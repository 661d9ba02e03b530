/*
 * Row of the PlayerStatistic table. One played match in the player's history: both teams and both
 * scores. The default constructor sets ints to -1 and strings to empty, the mark of an empty
 * table; the full constructor takes the columns in table order.
 */
namespace Assets.Content.Scripts.System.ServerProvider.SQLite
{
    public class PlayerStatistic
    {
        private int _id;
        private int _selfTeamId;
        private int _enemyTeamId;
        private int _selfGoals;
        private int _enemyGoals;

        public PlayerStatistic()
        {
            _id = -1;
            _selfTeamId = -1;
            _enemyTeamId = -1;
            _selfGoals = -1;
            _enemyGoals = -1;
        }

        public PlayerStatistic(int id, int selfTeamId, int enemyTeamId, int selfGoals, int enemyGoals)
        {
            _id = id;
            _selfTeamId = selfTeamId;
            _enemyTeamId = enemyTeamId;
            _selfGoals = selfGoals;
            _enemyGoals = enemyGoals;
        }

        public int Id { get { return _id; } }

        public int SelfTeamId { get { return _selfTeamId; } }

        public int EnemyTeamId { get { return _enemyTeamId; } }

        public int SelfGoals { get { return _selfGoals; } }

        public int EnemyGoals { get { return _enemyGoals; } }
    }
}
