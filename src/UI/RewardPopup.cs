/*
 * Shows a reward using an icon picked by the item type's name and the reward amount, or the
 * no-reward state for ItemType.None, along with a gift-box variant chosen by fromGiftBox. A reward
 * marked as pending is held until the popup is released, and only then added to the inventory.
 */
using IxroMex.BackEnd;
using IxroMex.Core;
using IxroMex.Graphics;
using UnityEngine.UI;

namespace IxroMex.UI
{
    public class RewardPopup : Popup
    {
        public SpritesHolder itemHolder;
        public CounterHolder itemCounter;

        public StateSwapper noGiftBoxSwapper;
        public StateSwapper alternativeGiftBoxSwapper;
        public StateSwapper[] noRewardSwappers;

        /// <summary>
        /// Nullable, so "nothing pending" differs from a pending empty reward. It is set only when
        /// ShowReward receives pending as true.
        /// </summary>
        private Reward? pendingReward;

        public void ShowReward(Reward reward, bool pending, int fromGiftBox)
        {
            if (pending)
            {
                pendingReward = reward;
            }
            itemHolder.spriteName = reward.itemType.ToString();  // just a convention
            if (reward.itemType != ItemType.None)
            {
                itemCounter.Value = reward.amount;
            }
            else
            {
                itemCounter.gameObject.SetActive(false);

                foreach (StateSwapper swapper in noRewardSwappers)
                {
                    swapper.SwapEnable();
                }
            }

            // 0 selects the no-gift-box look and 2 the alternative box. Any other value leaves
            // both swappers unchanged.
            switch (fromGiftBox)
            {
                case 0:
                    noGiftBoxSwapper.SwapEnable();
                    break;
                case 2:
                    alternativeGiftBoxSwapper.SwapEnable();
                    break;
            }
        }

        protected override void ReleasePopup()
        {
            // add pending reward to inventory unless it is empty
            if (pendingReward != null &&
                pendingReward.Value.itemType != ItemType.None)
            {
                GameManager.instance.playerManager.UpdateInventory(pendingReward.Value.itemType,
                    pendingReward.Value.amount);
            }
        }
    }
}
