/*
 * Fills one leaderboard list row from its record, writing rank, name and score into text fields
 * and passing the picture URL to the avatar loader.
 */
using IxroMex.Graphics;
using UnityEngine.UI;

namespace IxroMex.UI
{
    /// <summary>
    /// A leaderboard row: rank, player, picture and score.
    /// </summary>
    public class LeaderboardItem : ListItemBase<LeaderboardManager.LeaderboardRecord>
    {
        public Text rankText;
        public Text nameText;
        public ImageLoader avatarLoader;
        public Text scoreText;

        protected override void ShowItem()
        {
            rankText.text = item.rank.ToString();
            nameText.text = item.playerName;
            avatarLoader.LoadImage(item.pictureUrl);
            scoreText.text = item.score.ToString();
        }
    }
}
