/*
 * Base for usable power items. Subclasses set itemType and implement ApplyItem, which runs at
 * once, or after the intro dialog for that item type when one is set and OneTimeBool returns
 * false.
 */
using UnityEngine;

using IxroMex.Config;
using IxroMex.Core;
using IxroMex.Graphics;
using IxroMex.Utils;

namespace IxroMex.UI {

	public abstract class PowerItem : MonoBehaviour {

		protected ItemType itemType;
		public DogDialog itemIntroDialog;

		protected abstract void ApplyItem ();

		public void UseItem(){
			if (itemIntroDialog != null && !ExPlayerPrefs.OneTimeBool ("ItemIntro_" + itemType)) {
				GameManager.instance.companionsManager.OpenDialog (itemIntroDialog, ApplyItem);
			} else {
				ApplyItem ();
			}
		}
	}


}
