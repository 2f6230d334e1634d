/*
 * Uses a time freezer item by asking the play time bar to freeze for freezeTime seconds, and takes
 * one item only when the bar accepts, which it refuses while a freeze is running.
 */
using UnityEngine;

using IxroMex.Core;
using IxroMex.Graphics;

namespace IxroMex.UI{

	public class TimeFreezerItem : PowerItem{
		public PlayTimeBar playTimeBar;
		public float freezeTime = 10f;

		public TimeFreezerItem() {
			itemType = ItemType.TenSeconds;
		}

		protected override void ApplyItem ()
		{
			if (playTimeBar.FreezePlayTime (freezeTime)) {
				GameManager.instance.playerManager.UpdateInventory (itemType, -1);
			}
		}
	}

}
