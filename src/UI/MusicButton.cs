/*
 * Mutes and restores the background music volume. On Start it sets itself and every child swapper
 * to match whether music is on, and Toogle flips them all together. Muting stores the volume so
 * that unmuting can put it back.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

using IxroMex.Graphics;

namespace IxroMex.UI{
	
	public class MusicButton : StateSwapper {
		SoundEqualizer soundEqualizer;

		StateSwapper[] stateSwappers;

		float currentVolume;

		void Awake(){
			soundEqualizer = GameObject.FindGameObjectWithTag ("BackgroundMusic").GetComponent<SoundEqualizer> ();
			// Start swaps to the current state, which restores currentVolume: it starts as the volume set.
			currentVolume = soundEqualizer.MusicVolume;

			// GetComponentsInChildren also returns this button itself, so Start and Toogle swap it
			// too and run Swap.
			stateSwappers = GetComponentsInChildren<StateSwapper> ();
		}

		void Start(){
			foreach (StateSwapper stateSwapper in stateSwappers) {
				if (soundEqualizer.MusicOn) {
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
				currentVolume = soundEqualizer.MusicVolume;
				soundEqualizer.MusicVolume = 0f;
			} else {
				// A stored volume of zero unmutes to full volume 1, so turning music on always
				// makes it audible.
				soundEqualizer.MusicVolume = currentVolume > 0 ? currentVolume : 1;
			}
		}

	}
		
}
