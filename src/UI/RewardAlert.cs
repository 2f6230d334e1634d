/*
 * Fills a reward popup. An achievement shows its name and icon and hides the counter; every other
 * reward type shows "Rewarded " plus the item type, the amount and the item icon.
 */
using UnityEngine;
using UnityEngine.UI;
using IxroMex.BackEnd;

namespace IxroMex.UI {
    public class RewardAlert : MonoBehaviour {
        public Text titleText;
        public SpritesHolder achievementIconHolder;
        public SpritesHolder itemIconHolder;
        public CounterHolder counterHolder;

        public void ShowReward(Reward reward) {
            switch (reward.rewardType) {
                case Reward.RewardType.Achievement:
                    titleText.text = reward.achievementName;
                    // Icons are chosen by the achievement name, so sprite names must match it.
                    achievementIconHolder.SetSprites(reward.achievementName);
                    counterHolder.gameObject.SetActive(false);
                    break;
                default:
                    titleText.text = "Rewarded " + reward.itemType.ToString();
                    counterHolder.Value = reward.amount;
                    // The item icon is looked up by the item type's enum name.
                    itemIconHolder.SetSprites(reward.itemType.ToString());
                    break;
            }
        }
    }
}
