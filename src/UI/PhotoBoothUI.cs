/*
 * Runs the photo booth scene over a live camera preview. It shows either a dog model of a chosen
 * breed or a dog card's picture, and lets the user flip the dog, toggle overlay effects and cycle
 * fullscreen effects. Taking a picture hides the UI, captures a photo, freezes it on the preview
 * and opens the share popup. Resume releases that photo and restarts the camera. cameraLive
 * records whether the preview should restart when the app comes back from pause.
 */
using System;
using System.Collections;

using UnityEngine;
using UnityEngine.UI;

using Gamelogic.Extensions;
using Ricimi;

using IxroMex.Config;
using IxroMex.BackEnd;
using IxroMex.Utils;
using IxroMex.Graphics;

namespace IxroMex.UI {
	
	using NatCamU.Core;

	public class PhotoBoothUI : MonoBehaviour {
		
		/// <summary>
		/// A named effect object, looked up by its name in ToogleDogEffect.
		/// </summary>
		[Serializable]
		public sealed class EffectBehaviours{
			public string name;
			public GameObject effect;
		}

		public DogCardConfig dogCardConfig;
		public DogBreedSetting dogBreedSetting;

		public NatCamBehaviour natCam;

		public Transform dogHolder;
		public SpriteRenderer dogSprite;

		public EffectBehaviours[] dogOverlayEffects;
		public EffectBehaviours[] fullscreenEffects;
		/// <summary>
		/// -1 means no fullscreen effect is active.
		/// </summary>
		int currentFullscreenEffect = -1;

		public GameObject uiHolder;
		public AnimatedButton switchDeviceButton;

		public SceneTransition sceneTransition;

		public ScreenshotShareOpener shareOpener;

		bool cameraLive = true;

		/// <summary>
		/// With no camera, an error popup is shown whose Close runs the scene transition, and the
		/// rest of the camera setup is skipped.
		/// </summary>
		void Awake(){
			if (DeviceCamera.Cameras.Count == 0) {
				PopupManager.ErrorPoup ("Device Camera", "No available camera found", "Close", () => {
					sceneTransition.PerformTransition ();
				});
				return;
			}
			// The switch button works only when more than one camera exists; the first camera is
			// used at start.
			switchDeviceButton.SetInteractable (DeviceCamera.Cameras.Count > 1);
			natCam.SwitchCamera (0);
		}

		void Start(){
			// The init action is read once and removed from prefs. "MyDog|Active" shows the active
			// dog's breed and "MyDog|" followed by a breed name shows that breed. Any other value
			// is looked up as a dog card, and the active dog is shown when no card matches.
			string initAction = ExPlayerPrefs.GetStringAndRemove (".Scene.InitAction");
			if (initAction.StartsWith ("MyDog|")) {
				string breed = initAction.Substring ("MyDog|".Length);
				if (breed == "Active") {
					ShowDog (GameManager.instance.ActiveDog.breed);
				} else {
					ShowDog (DogData.BreedFromString(breed));
				}
			} else {
				DogCardConfig.DogCard card = dogCardConfig [initAction];

				if (card != null) {
					// The card path hides the dog model and shows the card thumbnail, which is
					// replaced by the full picture when the card has a URL.
					dogHolder.gameObject.SetActive (false);
					dogSprite.sprite = card.thumbnail;

					if (!string.IsNullOrEmpty (card.pictureUrl)) {
						string url = dogCardConfig.GetImageUrl (card.pictureUrl);
						StartCoroutine (LoadImageRoutine (url));
					}
				} else {
					ShowDog (GameManager.instance.ActiveDog.breed);
				}
			}
			
		}

		void OnDisable(){
			NatCam.Pause ();
		}

		/// <summary>
		/// On return from pause, the camera restarts only if no captured photo is frozen on the
		/// preview.
		/// </summary>
		void OnApplicationPause(bool isPause){
			Debug.Log ("PhotoBoothUI - OnApplicationPause: " + isPause);
			if (isPause) {
				NatCam.Pause (); 
			} else if (cameraLive) {
				NatCam.Play (null);
			}
		}

		/// <summary>
		/// The pose of head straight, sit and smile runs once the dog's animation reports ready;
		/// the callback is set before the dog is created.
		/// </summary>
		void ShowDog(DogBreed breed){
			DogNPCAnimation script = dogHolder.GetComponent<DogNPCAnimation>();
			script.onAnimationReady = () => {
				script.HeadStraight();
				script.Sit ();
				script.Smile();
			};

			dogSprite.gameObject.SetActive (false);

			// NOT show highQuality dog thumbnail!
			dogBreedSetting.CreateDog (breed, dogHolder);

		}


		IEnumerator LoadImageRoutine(string url){
			Debug.Log ("PhotoBoothUI - Loading image from " + url);
			WWW www = new WWW (url);
			yield return www;

			Texture2D texture = null;

			if (string.IsNullOrEmpty (www.error)) {
				texture = www.texture;
			}

			if (texture != null) {
				// The ratio keeps the on-screen height: a 256-pixel-high thumbnail and a
				// 1024-pixel-high download give 0.25, and the sprite's scale is multiplied by it.
				float ratio = dogSprite.sprite.rect.height / texture.height;

				dogSprite.sprite = Sprite.Create (texture, new Rect (0.0f, 0.0f, texture.width, texture.height), new Vector2(0.5f, 0.5f));
				dogSprite.transform.localScale *= ratio;
				dogCardConfig.CacheImage (url, texture);
			} else {
				// On a failed download the thumbnail stays in place.
				PopupManager.ErrorPoup ("Network Error", "Failed to load high-quality image. Please try again later", "Dismiss", null);
			}

		}

		public void TakePicture() {
			// The UI stays hidden until Resume shows it again.
			uiHolder.SetActive (false);
			Debug.Log (string.Format("TakePicture - Orientation: Device {0} - Screen {1}", Input.deviceOrientation, Screen.orientation));
			// Photo capture!
			NatCam.CapturePhoto(OnPhotoCaptured);
		}

		public void Resume(){
			// The photo frozen on the preview is released as the camera goes live again.
			Destroy (natCam.preview.material.mainTexture);
			uiHolder.SetActive (true);
			NatCam.Play (null);
			cameraLive = true;
		}

		public void ResumeDelay(float delay){
			Invoke ("Resume", delay);
		}

		/// <summary>
		/// Pausing first and then placing the photo on the preview freezes it there. Clearing
		/// cameraLive stops OnApplicationPause from restarting the camera underneath it.
		/// </summary>
		void OnPhotoCaptured(Texture2D texture, Orientation orientation) {
			NatCam.Pause ();
			cameraLive = false;
			
			natCam.preview.material.mainTexture = texture;

			// Portrait gives 1 and upside down gives -1; every other orientation, including
			// landscape and face up, gives 0.
			int deviceOrientation = 0;
			switch (Input.deviceOrientation) {
			case DeviceOrientation.Portrait:
				deviceOrientation = 1;
				break;
			case DeviceOrientation.PortraitUpsideDown:
				deviceOrientation = -1;
				break;
			}
			shareOpener.OpenPopup(deviceOrientation);
		}

		/// <summary>
		/// Negating the x scale mirrors both the model and the card sprite, and a second call
		/// restores them.
		/// </summary>
		public void FlipDog(){
			dogHolder.transform.SetScaleX (-dogHolder.transform.localScale.x);
			dogSprite.transform.SetScaleX (-dogSprite.transform.localScale.x);
		}

		/// <summary>
		/// Only the first effect with that name is toggled; an unknown name changes nothing.
		/// </summary>
		public void ToogleDogEffect(string name) {
			foreach (EffectBehaviours effectBehaviours in dogOverlayEffects) {
				if (effectBehaviours.name == name) {
					effectBehaviours.effect.SetActive (!effectBehaviours.effect.activeSelf);
					break;
				}
			}
		}
			
		/// <summary>
		/// With 3 effects the index goes -1, 0, 1, 2 and back to -1, where all are off. With none
		/// it stays -1.
		/// </summary>
		public void NextFullscreenEffect(){
			currentFullscreenEffect++;
			if (currentFullscreenEffect >= fullscreenEffects.Length) {
				currentFullscreenEffect = -1;
			}
			for (int i = 0; i < fullscreenEffects.Length; i++) {
				GameObject effect = fullscreenEffects [i].effect;
				effect.SetActive (currentFullscreenEffect == i);
			}
		}

	}
}
