/*
 * Cycles the camera flash mode on each press and keeps an Off and an Auto indicator in step with
 * it, also refreshing them when the camera starts while enabled.
 */
using UnityEngine;

namespace IxroMex.UI{
	using NatCamU.Core;

	public class FlashModeButton : MonoBehaviour {

		public GameObject autoIndicator;
		public GameObject offIndicator;

		void OnEnable(){
			NatCam.OnStart += UpdateIndicator;
		}

		void OnDisable(){
			NatCam.OnStart -= UpdateIndicator;
		}

		public void UpdateIndicator() {
			// In On mode both indicators are hidden.
			offIndicator.SetActive (NatCam.Camera.FlashMode == FlashMode.Off);
			autoIndicator.SetActive (NatCam.Camera.FlashMode == FlashMode.Auto);
		}

		/// <summary>
		/// Order is Auto, Off, On, then back to Auto.
		/// </summary>
		public void SwitchMode(){
			switch (NatCamU.Core.NatCam.Camera.FlashMode) {
			case FlashMode.Auto:
				NatCamU.Core.NatCam.Camera.FlashMode = FlashMode.Off;
				break;
			case FlashMode.Off:
				NatCamU.Core.NatCam.Camera.FlashMode = FlashMode.On;
				break;
			case FlashMode.On:
				NatCamU.Core.NatCam.Camera.FlashMode = FlashMode.Auto;
				break;
			}
			UpdateIndicator();
		}

	}

}
