/*
 * Plain counters of shots and goals for each side; misses and whole-number accuracy percentages
 * are worked out on each read, and Reset zeroes all four counters.
 */
namespace Assets.Content.Scripts.Core.Match
{
    public class MatchStatistics
    {
        public int HomeShots { get; set; }
        public int GuestShots { get; set; }

        public int HomeGoals { get; set; }
        public int GuestGoals { get; set; }

        public int HomeMisses
        {
            get { return HomeShots - HomeGoals; }
        }

        public int GuestMisses
        {
            get { return GuestShots - GuestGoals; }
        }

        public int HomeAccuracy
        {
            // Multiplying by 1f makes the division a float division, and the cast then truncates:
            // 2 goals from 3 shots is 66.67, returned as 66.
            get { return HomeShots == 0 ? 0 : (int) (100*HomeGoals/(HomeShots*1f)); }
        }

        public int GuestAccuracy
        {
            get { return GuestShots == 0 ? 0 : (int) (100*GuestGoals/(GuestShots*1f)); }
        }

        public void Reset()
        {
            HomeShots = 0;
            GuestShots = 0;

            HomeGoals = 0;
            GuestGoals = 0;
        }
    }
}
