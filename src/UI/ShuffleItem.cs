/*
 * Uses a shuffle item through the game's Revive call and takes one shuffle from the inventory only
 * when it returns true, so a failed shuffle costs nothing.
 */
using UnityEngine;

using Gamelogic.Extensions;

using IxroMex.Core;
using IxroMex.Graphics;

namespace IxroMex.UI{

	public class ShuffleItem : PowerItem{
		public ShuffleItem() {
			itemType = ItemType.Shuffle;
		}

		protected override void ApplyItem ()
		{
			if (Singleton<GamePlayManager>.Instance.game.Revive ()) {
				GameManager.instance.playerManager.UpdateInventory (ItemType.Shuffle, -1);
			}
		}
	}

}
