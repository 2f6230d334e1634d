/*
 * After the Appearance animation ends, the button moves on to its Idle animation.
 */
using UnityEngine;

namespace IxroMex.UI{
	public class PlayButton : SpriterAnimationHolder {

		protected override void OnAnimationFinished (string name)
		{
			if (name == "Appearance") {
				PlayAnimation ("Idle");
			}
		}
	}

}
