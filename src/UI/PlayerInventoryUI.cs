/*
 * Keeps item stock buttons in step with the player's inventory. On Start and on every profile
 * update it reads each configured item type's balance from the player data. On an inventory update
 * it refreshes only the buttons for the changed item type. Listeners are added on enable and
 * removed on disable.
 */
using UnityEngine;
using UnityEngine.UI;
using IxroMex.Core;
using IxroMex.BackEnd;
using IxroMex.Config;
using IxroMex.Graphics;

namespace IxroMex.UI
{
    public class PlayerInventoryUI : MonoBehaviour
    {
        [System.Serializable]
        public class HolderSetting
        {
            public ItemType itemType;
            public ItemStockButton button;
        }

        public HolderSetting[] counterHolders;

        virtual protected void Start ()
        {
            UpdateCounters();
        }

        void OnEnable ()
        {
            GameManager.instance.playerManager.onProfileUpdate.AddListener(UpdateCounters);
            GameManager.instance.playerManager.onInventoryUpdated.AddListener(OnInventoryUpdated);
        }

        virtual protected void OnDisable ()
        {
            GameManager.instance.playerManager.onProfileUpdate.RemoveListener(UpdateCounters);
            GameManager.instance.playerManager.onInventoryUpdated.RemoveListener(OnInventoryUpdated);
        }

        private void OnInventoryUpdated (PlayerItem inventory, int amount)
        {
            foreach (HolderSetting holder in counterHolders)
            {
                // Every holder with the matching type gets the item's new balance; the amount
                // argument is not used.
                if (holder.itemType == inventory.itemType)
                {
                    holder.button.SetStock(inventory.balance);
                }
            }
        }

        public void UpdateCounters()
        {
            PlayerState playerState = GameManager.instance.playerManager.playerData;
            foreach (HolderSetting counterHolder in counterHolders)
            {
                PlayerItem item = playerState.GetInventory(counterHolder.itemType);
                counterHolder.button.SetStock(item.balance);
            }
        }
    }
}
