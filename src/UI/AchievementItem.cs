using IxroMex.BackEnd;
using IxroMex.Graphics;
using UnityEngine.UI;

namespace IxroMex.UI
{
    /// <summary>
    /// An achievements row: the milestone's title and description, its achievement's image, and the
    /// progress as a fraction, full once achieved.
    /// </summary>
    public class AchievementItem : ListItemBase<BCMilestone>
    {
        public Text titleText;
        public Text descriptionText;
        public ImageLoader imageLoader;
        public ProgressBar progressBar;

        protected override void ShowItem()
        {
            titleText.text = item.title;
            descriptionText.text = item.description;

            Achievement achievement = GameManager.instance.baasManager.gamification.GetAchievement(item);
            if (achievement != null)
            {
                imageLoader.LoadImage(achievement.imageUrl);
            }
            progressBar.Value = item.achieved ? 1f : item.ComputeProgress() / 100f;
        }
    }
}
