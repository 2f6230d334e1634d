/*
 * When its popup opens, passes the set leaderboard id, title and icon name to the leaderboard
 * popup to display.
 */
using UnityEngine;

namespace IxroMex.UI
{
    public class LeaderBoardOpener : PopupOpener
    {
        public string leaderboardId;

        public string leaderboardTitle;

        public string leaderboardIcon;

        protected override void InitPopup(GameObject popup)
        {
            var leaderboardPopup = popup.GetComponent<LeaderBoardPopup>();
            leaderboardPopup.ShowLeaderboard (leaderboardId, leaderboardTitle, leaderboardIcon);
        }
    }
}
