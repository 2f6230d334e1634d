/*
 * Lets the player choose how many of each power item to take into play. Each ItemHolder binds an
 * item type to a slider, counters and a state swapper. UpdateStock limits each slider to the
 * smaller of maxItems and the owned balance, reads the chosen amount and shows the rest as
 * available. ConfirmPlay turns nonzero choices into PlayerItem entries, passes them to
 * SwitchPlayingInventory, then calls onPlay.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Collections.Generic;
using IxroMex.Core;
using IxroMex.BackEnd;

namespace IxroMex.UI
{
	/// <summary>
	/// UI script that show playing inventory popup.
	/// </summary>
    public class PlayingInventoryPopup : Popup
    {
        /// <summary>
        /// Serializable so the holder array can be set up in the Inspector.
        /// </summary>
        [System.Serializable]
        public sealed class ItemHolder
        {
            public ItemType itemType;
            public int maxItems;
            public Slider quantitySlider;
            public CounterHolder availableCounter;
            public CounterHolder chosenCounter;
            public StateSwapper stateSwapper;
        }

        public ItemHolder[] itemHolders;
        public UnityAction onPlay;

        protected override void InitPopup ()
        {
            UpdateStock();
        }

        public void UpdateStock()
        {
            var playerData = Graphics.GameManager.instance.playerManager.playerData;

            foreach ( var holder in itemHolders )
            {
                var item = playerData.GetInventory(holder.itemType);

                // The swapper's state is true when the player owns at least one of the item.
                holder.stateSwapper.Swap(item.balance > 0);

                // For example, maxItems 3 with balance 5 gives a slider max of 3, and balance 0
                // gives 0.
                holder.quantitySlider.maxValue = Mathf.Min( holder.maxItems, item.balance );

                // FloorToInt drops fractional slider values, so 2.7 counts as 2.
                holder.chosenCounter.Value = Mathf.FloorToInt(holder.quantitySlider.value);

                // For example, balance 5 with 2 chosen shows 3 available.
                holder.availableCounter.Value = item.balance - holder.chosenCounter.Value;
            }
        }

        public void ConfirmPlay()
        {
            var chosenItems = new List<PlayerItem>();

            foreach( var holder in itemHolders )
            {
                // Reads the counter, so ConfirmPlay uses the amounts from the last UpdateStock
                // rather than the live slider.
                long quantity = holder.chosenCounter.Value;

                // Items with a zero choice are left out of the list passed to the player manager.
                if ( quantity > 0 )
                {
                    var item = new PlayerItem(holder.itemType);

                    item.balance = (int)quantity;

                    chosenItems.Add(item);
                }
            }

            var playerManager = Graphics.GameManager.instance.playerManager;

            playerManager.SwitchPlayingInventory(chosenItems);

            if ( onPlay != null )
            {
                onPlay();
            }
        }
    }
}
