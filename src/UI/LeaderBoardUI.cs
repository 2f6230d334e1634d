using IxroMex.Graphics;

namespace IxroMex.UI
{
    /// <summary>
    /// One leaderboard as a list; its rows are LeaderboardItem.
    /// </summary>
    public class LeaderBoardUI : ListUI<LeaderboardManager.LeaderboardRecord>
    {
        public void ShowLeaderboard(LeaderboardManager.Leaderboard leaderboard)
        {
            ShowItems(leaderboard.records, false);
        }
    }
}
