/*
 * Shows one power item stock as an animated counter with its available count and a 0-to-1
 * readiness bar. A change plays a Select spin that returns to Idle after a time scaled to the
 * change. GamePowerStock pauses and resumes it around a stock being used and sends it indicator
 * and stock updates. Once the count reaches zero it marks itself out of stock, and pause, resume
 * and update calls do nothing after that.
 */
using UnityEngine;
using UnityEngine.Events;

using Spine.Unity;
using Spine.Unity.Modules;

using Gamelogic.Extensions;

using IxroMex.Config;
using IxroMex.Utils;
using IxroMex.Graphics;

namespace IxroMex.UI {

	public class PowerItemStock : SpriterAnimationHolder {
		public float updateIndicatorSpinningTime = 0.5f;
		public float updateCounterSpinningTime = 1f;

		public CounterHolder counterHolder;
		public ProgressBar activatingProgress;
		public StateSwapper stateSwapper;

		bool running;
		bool outOfStock;
		PowerGeneratingConfig.ItemStock stock;
		float lastSpinningTime;

		/// <summary>
		/// Assigning a stock shows its count and resets readiness to 0 without any animation.
		/// </summary>
		public PowerGeneratingConfig.ItemStock ItemStock{
			get{ return stock; }

			set {
				stock = value;
				counterHolder.Value = stock.availableCount;
				activatingProgress.Value = 0f;
			}
		}

		void Awake(){
			running = true;
			outOfStock = false;
		}

		protected override void CustomUpdate ()
		{
			// lastSpinningTime is when the current spin ends; 0 means no return to Idle is
			// pending.
			if (lastSpinningTime > 0 && Time.time > lastSpinningTime) {
				PlayAnimation ("Idle");
				lastSpinningTime = 0;
			}
		}

		protected override void OnAnimationFinished (string name)
		{
			if (name == "Appearance") {
				PlayAnimation ("Idle");
				lastSpinningTime = 0;
			}
		}

		/// <summary>
		/// The active stock shows full readiness and spins, while the others switch to their
		/// disabled state. running stays false until ResumeIndicator, so board updates leave the
		/// bar alone meanwhile.
		/// </summary>
		public void PauseIndicator(bool activeStock){
			if (outOfStock) {
				return;
			}

			running = false;

			if (activeStock) {
				stateSwapper.SwapEnable ();
				activatingProgress.Value = 1f;
				PlayAnimation ("Select");
			} else {
				stateSwapper.SwapDisable ();
			}
				
		}

		public void ResumeIndicator(){
			if (outOfStock) {
				return;
			}

			running = true;
			stateSwapper.SwapEnable ();
		}

		public void UpdateIndicator(){
			if (!running || outOfStock || stock.readyIndicator == activatingProgress.Value) {
				return;
			}
				
			// The spin length scales with the rise in readiness: going from 0.2 to 0.45 gives a
			// delta of 5, which with the default 0.5 means 2.5 seconds of spin.
			float deltaIndicator = 20 * (stock.readyIndicator - activatingProgress.Value);

			activatingProgress.Value = stock.readyIndicator;

			PlayAnimation ("Select");
			lastSpinningTime = Time.time + deltaIndicator * updateIndicatorSpinningTime;
		}

		public void UpdateStock(){
			// When the count falls to zero or below, the counter swaps to disabled and stays out
			// of stock.
			if (outOfStock || stock.availableCount == counterHolder.Value){
				return;
			}

			counterHolder.Value = stock.availableCount;
			activatingProgress.Value = 0f;

			PlayAnimation ("Select");
			lastSpinningTime = Time.time + updateCounterSpinningTime;

			if (stock.availableCount <= 0) {
				outOfStock = true;
				stateSwapper.SwapDisable ();
			}
		}
	}

}
