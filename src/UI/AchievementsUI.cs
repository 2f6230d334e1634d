using IxroMex.BackEnd;
using IxroMex.Graphics;

namespace IxroMex.UI
{
    /// <summary>
    /// The achievements list: one AchievementItem for each backend milestone that grants an
    /// achievement.
    /// </summary>
    public class AchievementsUI : ListUI<BCMilestone>
    {
        public void ShowItems()
        {
            ShowItems(GameManager.instance.baasManager.gamification.Milestones, false);
        }
    }
}
