/*
 * Runs a photo booth screen: a live webcam feed in a RawImage with a dog sprite overlaid,
 * toggleable overlay and fullscreen effects, and camera switching. Start picks the dog from a
 * one-shot preference value, begins loading its high-quality picture and opens the first camera.
 * FixedUpdate then keeps the feed's rotation, aspect ratio and mirroring in step with what the
 * camera reports. PreTakingPicture hides the UI and freezes the feed, and PostTakingPicture
 * restores both.
 */
namespace IxroMex.UI
{
    using IxroMex.Config;
    using IxroMex.Graphics;
    using IxroMex.Utils;
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.UI;
    public class PhotoBoothUI_Odd : MonoBehaviour
    {
        public DogCardConfig dogCardConfig;

        public RawImage webcamImage;
        public Text debugText;

        public SpriteRenderer dogSprite;
        public GameObject uiHolder;

        public AnimatedButton switchDeviceButton;
        public Ricimi.SceneTransition sceneTransition;

        public EffectBehaviours[] dogOverlayEffects;
        public EffectBehaviours[] fullscreenEffects;

        /// <summary>
        /// Only one texture is live at a time; InitDevice stops the previous one before replacing
        /// it.
        /// </summary>
        private WebCamTexture webcamTexture;

        private RectTransform webcamImageRT;
        private AspectRatioFitter webcamImageARF;

        /// <summary>
        /// Index into WebCamTexture.devices, wrapped back to 0 by SwitchDevice.
        /// </summary>
        private int currentDeviceIndex;
        /// <summary>
        /// -1 means no fullscreen effect is active; 0 up to the array length minus 1 selects one
        /// effect.
        /// </summary>
        private int currentFullscreenEffect = -1;

        private void Awake()
        {
            // Cached because FixedUpdate adjusts the rotation and aspect ratio on every step once
            // the feed is ready.
            this.webcamImageRT = this.webcamImage.rectTransform;
            this.webcamImageARF = this.webcamImage.gameObject.GetComponent<AspectRatioFitter>();
        }

        // Use this for initialization
        void Start()
        {
            // With no camera, an error popup is shown, closing it runs the scene transition, and
            // the rest of setup is skipped.
            if (WebCamTexture.devices.Length == 0)
            {
                // No camera device
                PopupManager.ErrorPoup("Device Camera", "No available camera found", "Close", () =>
                {
                    this.sceneTransition.PerformTransition();
                });
                return;
            }

            // Determine dog photo
            string dogID = ExPlayerPrefs.GetStringAndRemove(".Scene.InitAction");
            // The preference value is removed as it is read, so the dog id is consumed once per
            // entry into the scene.
            var dogCard = this.dogCardConfig[dogID];
            if (dogCard != null)
            {
                this.dogSprite.sprite = dogCard.thumbnail;

                // Load high-quality image
                if (!string.IsNullOrEmpty(dogCard.pictureUrl))
                {
                    string url = this.dogCardConfig.GetImageUrl(dogCard.pictureUrl);
                    StartCoroutine(LoadImageRoutine(url));
                }
            }
            else
            {
                // An unknown id leaves the default sprite and skips the download, but the camera
                // still starts.
                Debug.LogWarning("Required valid dog card id");
            }

            // Switching is enabled only when there are at least two cameras.
            this.switchDeviceButton.SetInteractable(WebCamTexture.devices.Length > 1);

            InitDevice();
        }

        private void FixedUpdate()
        {
            if (!this.webcamTexture)
            {
                return;
            }

            // A width under 100 is treated as not ready yet, so no layout is applied until the
            // feed reports larger dimensions.
            if (this.webcamTexture.width < 100)
            {
                Debug.Log("Still waiting another frame for correct info...");
                return;
            }

            // Rotate image to show correct orientation 
            int rotationAngle = this.webcamTexture.videoRotationAngle;
            // Counter-rotates by the reported angle and adds 180 when mirrored: an angle of 90
            // with mirroring gives -90 + 180 = 90 degrees.
            int rotationDegree = -rotationAngle;
            if (this.webcamTexture.videoVerticallyMirrored)
            {
                rotationDegree += 180;
            }
            this.webcamImageRT.localEulerAngles = new Vector3(0f, 0f, rotationDegree);

            // Adjust aspect ratio
            float videoRatio = this.webcamTexture.width / (float)this.webcamTexture.height;
            // For example, 1280x720 gives about 1.78; the cast to float avoids integer division.
            this.webcamImageARF.aspectRatio = videoRatio;

            // Unflip if vertically flipped
            this.webcamImage.uvRect = this.webcamTexture.videoVerticallyMirrored ? new Rect(1, 0, -1, 1) : new Rect(0, 0, 1, 1);

            // Show device info
            if (debugText && debugText.enabled)
            {
                debugText.text = this.webcamTexture.width + "x" + this.webcamTexture.height + " | " +
                    videoRatio + " | " + this.webcamTexture.videoRotationAngle + " | " + this.webcamTexture.videoVerticallyMirrored;
            }
        }

        private void InitDevice()
        {
            if (this.webcamTexture)
                this.webcamTexture.Stop();
            this.webcamTexture = new WebCamTexture(WebCamTexture.devices[this.currentDeviceIndex].name);

            // The texture is assigned to both the RawImage and its material before Play starts the
            // feed.
            this.webcamImage.texture = this.webcamTexture;
            this.webcamImage.material.mainTexture = this.webcamTexture;

            this.webcamTexture.Play();
        }

        private IEnumerator LoadImageRoutine(string url)
        {
            Debug.Log("PhotoBoothUI - Loading image from " + url);

            WWW www = new WWW(url);
            yield return www;

            Texture2D texture = www.texture;
            if (!string.IsNullOrEmpty(www.error) || texture == null)
            {
                PopupManager.ErrorPoup("Network Error", "Failed to load high-quality image. Please try again later", "Dismiss", null);
            }
            else
            {

                // The ratio is taken from the thumbnail before it is replaced: a 256-pixel-tall
                // thumbnail and a 1024-pixel texture give 0.25, so the transform shrinks to a
                // quarter to offset the larger sprite.
                float ratio = this.dogSprite.sprite.rect.height / texture.height;
                this.dogSprite.sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
                this.dogSprite.transform.localScale = this.dogSprite.transform.localScale * ratio;

                // The texture is cached under its URL only after a successful load.
                this.dogCardConfig.CacheImage(url, texture);
            }
        }

        public void SwitchDevice()
        {
            // With two cameras the index runs 0, 1, 0.
            this.currentDeviceIndex++;
            if (currentDeviceIndex >= WebCamTexture.devices.Length)
            {
                this.currentDeviceIndex = 0;
            }

            InitDevice();
        }

        public void PreTakingPicture()
        {
            // Expects the feed to have been started by InitDevice, since webcamTexture is used
            // directly here.
            this.uiHolder.SetActive(false);
            this.webcamTexture.Pause();
        }

        public void PostTakingPicture()
        {
            this.uiHolder.SetActive(true);
            this.webcamTexture.Play();
        }

        public void FlipDog()
        {
            this.dogSprite.flipX = !this.dogSprite.flipX;
        }

        public void ToogleDogEffect(string name)
        {
            // Only the first effect with a matching name is toggled; an unknown name changes
            // nothing.
            foreach (EffectBehaviours effect in this.dogOverlayEffects)
            {
                if (effect.name == name)
                {
                    effect.effect.SetActive(!effect.effect.activeSelf);
                    break;
                }
            }
        }

        public void NextFullscreenEffect()
        {
            // Cycles through none, then each effect in turn, then none again: with three effects
            // the index runs -1, 0, 1, 2, -1. Every effect except the selected one is turned off.
            this.currentFullscreenEffect++;
            if (currentFullscreenEffect >= this.fullscreenEffects.Length)
            {
                this.currentFullscreenEffect = -1;
            }

            for (int i = 0; i < this.fullscreenEffects.Length; i++)
            {
                GameObject effect = this.fullscreenEffects[i].effect;
                effect.SetActive(this.currentFullscreenEffect == i);
            }
        }

        [System.Serializable]
        public sealed class EffectBehaviours
        {
            public string name;
            public GameObject effect;
        }
    }
}
