/*
 * Shows a collectibles mission as current over target quantity and plays an animation on each
 * refresh. Init needs the child CounterHolder and AnimationTrigger that Awake looks up.
 */
using UnityEngine;

using Gamelogic.Extensions;

using IxroMex.Config;
using IxroMex.Utils;
using IxroMex.Graphics;

namespace IxroMex.UI {

	public class MissionCounter : MonoBehaviour {

		[HideInInspector]
		public CollectiblesMission mission;

		AnimationTrigger animationTrigger;
		CounterHolder counterHolder;
		
		void Awake(){	
			counterHolder = GetComponentInChildren<CounterHolder> ();
			animationTrigger = GetComponentInChildren<AnimationTrigger> ();
		}

		public void Init(CollectiblesMission mission ){
			this.mission = mission;
			// The target is fixed into the format: a target of 12 gives "{0}/12", shown as "3/12"
			// for a value of 3.
			counterHolder.counterFormat = "{0}/" + mission.targetQuantity;

			UpdateCounter ();
		}

		public void UpdateCounter(){
			counterHolder.Value = mission.currentQuantity;
			animationTrigger.Trigger ();
		}
	}

}
