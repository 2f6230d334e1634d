/*
 * Mutes and restores the sound effects volume. On Start it sets itself and every child swapper to
 * match whether sound is on, and Toogle flips them all at once. The volume is saved on mute so it
 * can be restored.
 */
using UnityEngine;

using IxroMex.Graphics;

namespace IxroMex.UI {

	public class SoundButton : StateSwapper {
		SoundEqualizer soundEqualizer;

		StateSwapper[] stateSwappers;

		float currentVolume;

		void Awake(){
			soundEqualizer = GameObject.FindGameObjectWithTag ("BackgroundMusic").GetComponent<SoundEqualizer> ();
			// Start swaps to the current state, which restores currentVolume: it starts as the volume set.
			currentVolume = soundEqualizer.SoundVolume;

			// This button is among the found swappers, so Toogle and Start also run its own Swap.
			stateSwappers = GetComponentsInChildren<StateSwapper> ();
		}

		void Start(){
			foreach (StateSwapper stateSwapper in stateSwappers) {
				if (soundEqualizer.SoundOn) {
					stateSwapper.SwapEnable ();
				} else {
					stateSwapper.SwapDisable ();
				}
			}
		}

		public void Toogle(){
			foreach (StateSwapper stateSwapper in stateSwappers) {
				stateSwapper.SwapToggle ();
			}
		}

		protected override void Swap(){
			if (swapped) {
				currentVolume = soundEqualizer.SoundVolume;
				soundEqualizer.SoundVolume = 0f;
			} else {
				// A saved volume of zero restores to 1, so sound is audible once turned back on.
				soundEqualizer.SoundVolume = currentVolume > 0 ? currentVolume : 1;
			}
		}

	}
}
