/*
 * Builds the photo booth scene from a canvas, a prefab holder and the common parts. A PhotoBoothUI
 * on a root object then gets the card and breed settings, a camera behaviour whose preview image
 * sits on the canvas, the dog holder, the card sprite, the effect lists and a share opener. A
 * Controls object under the canvas carries buttons that call the booth's methods, the flash and
 * torch mode buttons, a Home transition and the sticker setup; the sticker button and item prefabs
 * are built under the holder. Effect, Share, PhotoButton and ShareButton build parts from their
 * arguments, and RotateLeft gives the share popup a parameterless method for a button.
 */
using IxroMex.Graphics;
using IxroMex.UI;
using NatCamU.Core;
using Ricimi;
using TouchScript.Gestures;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Example
{
    static partial class Scenes
    {
        /// <summary>
        /// The photo booth: the camera's preview with the dog (or a card's picture) posed on it, the dog's hat, the
        /// screen effects, stickers, flash and torch; TakePicture hands the photo to the share popup. Home leaves,
        /// as does closing the error when there is no camera.
        /// </summary>
        public static void PhotoBooth()
        {
            // The canvas comes first because the preview image, the fullscreen effects and the
            // controls are all placed on it.
            GameObject canvas = Build.Canvas();
            GameObject prefabs = Build.Holder(null);
            Common();

            GameObject root = Build.Root("PhotoBooth");
            var booth = root.AddComponent<PhotoBoothUI>();
            booth.dogCardConfig = GameData.DogCards();
            booth.dogBreedSetting = GameData.DogBreeds(prefabs);
            // The camera behaviour lives on the root, but its preview RawImage is a child of the
            // canvas, so the feed is drawn as UI.
            booth.natCam = root.AddComponent<NatCamBehaviour>();
            booth.natCam.preview = Build.Add<RawImage>(canvas, "Preview");
            // Dog and card live under the root, outside the canvas; the card uses a
            // SpriteRenderer, not a UI Image.
            booth.dogHolder = Build.Add<DogNPCAnimation>(root, "Dog").transform;
            booth.dogSprite = Build.Add<SpriteRenderer>(root, "Card");
            // The hat effect is placed under the dog holder so it moves with the dog. The HatOn
            // button passes the same "Hat" string as this effect's name, so keep the two in step.
            booth.dogOverlayEffects = new[] { Effect(booth.dogHolder.gameObject, "Hat") };
            // Both fullscreen effects are labels on the canvas and start inactive, as Effect
            // leaves them.
            booth.fullscreenEffects = new[] { Effect(canvas, "Sepia"), Effect(canvas, "Comic") };
            booth.sceneTransition = root.AddComponent<SceneTransition>();
            booth.sceneTransition.scene = "HomeScene";
            booth.shareOpener = Build.Opener<ScreenshotShareOpener>(root, "ShareOpener", Share(prefabs));
            booth.shareOpener.popupTitle = "Say cheese!";
            booth.shareOpener.shareDesc = "Me and my dog in APP_NAME APP_URL HASH_TAGS";
            booth.shareOpener.onPopupClosed.AddListener(() => booth.ResumeDelay(0.5f));

            booth.uiHolder = Build.Child(canvas, "Controls");
            booth.uiHolder.AddComponent<UpByDeviceOrientation>().allChildren = true;
            Build.Button(booth.uiHolder, "TakePicture", booth.TakePicture);
            Build.Button(booth.uiHolder, "Flip", booth.FlipDog);
            Build.Button(booth.uiHolder, "HatOn", () => booth.ToogleDogEffect("Hat"));
            Build.Button(booth.uiHolder, "Effect", booth.NextFullscreenEffect);
            booth.switchDeviceButton = Build.Animated(booth.uiHolder, "SwitchCamera");
            // Flash gets an auto and an off label as indicators, and tapping it calls SwitchMode;
            // the torch below has only an off indicator.
            var flash = Build.Add<FlashModeButton>(booth.uiHolder, "Flash");
            flash.autoIndicator = Build.Label(flash.gameObject, "FlashAuto", "auto").gameObject;
            flash.offIndicator = Build.Label(flash.gameObject, "FlashOff", "off").gameObject;
            flash.gameObject.AddComponent<Button>().onClick.AddListener(flash.SwitchMode);
            var torch = Build.Add<TorchModeButton>(booth.uiHolder, "Torch");
            torch.offIndicator = Build.Label(torch.gameObject, "TorchOff", "off").gameObject;
            torch.gameObject.AddComponent<Button>().onClick.AddListener(torch.SwitchMode);
            // Home leads to the same HomeScene as the booth's own transition, but from a button on
            // the controls.
            var home = Build.Add<SceneTransition>(booth.uiHolder, "Home");
            home.scene = "HomeScene";
            home.gameObject.AddComponent<Button>().onClick.AddListener(home.PerformTransition);

            var decor = Build.Add<PhotoDecorItems>(booth.uiHolder, "Stickers");
            // buttonHolder is typed as a RectTransform, so one is added to the new StickerButtons
            // child. Placed sticker items go under the root instead, beside the dog, since they
            // draw with SpriteRenderer.
            decor.buttonHolder = Build.Child(decor.gameObject, "StickerButtons").AddComponent<RectTransform>();
            decor.itemHolder = Build.Child(root, "StickerItems").transform;
            // A single setting with GameData's blank sprite, so the sticker list holds one entry.
            decor.itemSettings = new[] { new PhotoDecorItems.ItemSetting { sprite = GameData.Blank() } };
            AnimatedButton stickerButton = Build.Captioned(prefabs, "Sticker");
            // The IconHolder on an Icon object is given a separate IconImage as its iconImage.
            Build.Add<IconHolder>(stickerButton.gameObject, "Icon").iconImage = Build.Add<Image>(stickerButton.gameObject, "IconImage");
            decor.buttonPrefab = stickerButton.gameObject;
            var sticker = Build.Add<TransformGuestureControl>(prefabs, "StickerItem");
            // A long press on a placed sticker is the gesture stored for deleting it.
            sticker.longPressDelete = sticker.gameObject.AddComponent<LongPressGesture>();
            Build.Add<SpriteRenderer>(sticker.gameObject, "StickerImage");
            decor.itemPrefab = sticker.gameObject;
            // The clear button sits on the controls holder, not inside the Stickers object.
            Build.Button(booth.uiHolder, "ClearStickers", decor.ClearAllItems);
            Build.Wake();
        }

        /// <summary>An effect that starts off, shown by name while on.</summary>
        static PhotoBoothUI.EffectBehaviours Effect(GameObject parent, string name)
        {
            // The label shows the name in brackets, so Effect(canvas, "Sepia") shows "[Sepia]". It
            // is turned off at once and stored under the plain name.
            GameObject effect = Build.Label(parent, name, "[" + name + "]").gameObject;
            effect.SetActive(false);
            return new PhotoBoothUI.EffectBehaviours { name = name, effect = effect };
        }

        /// <summary>The picture and a button per way to share it; Close shares nowhere.</summary>
        static SharePopup Share(GameObject prefabs)
        {
            // Unlike the other popups in these files, no third argument is passed to Build.Popup
            // here.
            var popup = Build.Popup<SharePopup>(prefabs, "SharePopup");
            popup.titleText = Build.Label(popup.gameObject, "Title", "Share");
            popup.subtitleText = Build.Label(popup.gameObject, "Subtitle");
            popup.imageHolder = Build.Add<TextureHolder>(popup.gameObject, "Picture");
            popup.imageHolder.image = popup.imageHolder.gameObject.AddComponent<Image>();
            Build.Button(popup.gameObject, "Facebook", popup.ShareOnFacebook);
            Build.Button(popup.gameObject, "Twitter", popup.ShareOnTwitter);
            Build.Button(popup.gameObject, "Instagram", popup.ShareOnInstagram);
            Build.Button(popup.gameObject, "More", popup.ShareOther);
            // RotateLeft is the extension method in this class, giving the button a method without
            // the bool that Rotate takes.
            Build.Button(popup.gameObject, "RotateLeft", popup.RotateLeft);
            return popup;
        }

        /// <summary>Photo: the card's OnTakingPicture says what to pose, then the photo booth opens.</summary>
        static void PhotoButton(GameObject card, UnityAction takingPicture)
        {
            // Both listeners go on the one Button added here, takingPicture first and
            // PerformTransition second. UnityEvent calls runtime listeners in the order they were
            // added, so the card records what to pose before the scene change starts.
            var booth = Build.Add<SceneTransition>(card, "Photo");
            booth.scene = "PhotoBoothScene";
            booth.gameObject.AddComponent<Button>().onClick.AddListener(takingPicture);
            booth.GetComponent<Button>().onClick.AddListener(booth.PerformTransition);
        }

        /// <summary>ShareDog captures the dog's card, then shares it when the capture closes it.</summary>
        static void ShareButton(MyDogCardItem card, GameObject prefabs)
        {
            // Each call builds its own card popup under the holder, titled My dog, and the opener
            // placed on the card is given it.
            var popup = Build.Popup<Popup>(prefabs, "MyDogAppCard", false);
            Build.Label(popup.gameObject, "Title", "My dog");
            card.appCardOpener = Build.Opener<AppCardOpener>(card.gameObject, "AppCard", popup);
            // ShareDog only starts CreateAppCard; the share itself waits for this closed event.
            card.appCardOpener.onPopupClosed.AddListener(card.OnShare);
            Build.Button(card.gameObject, "ShareDog", card.appCardOpener.CreateAppCard);
        }

        /// <summary>The inspector's persistent call: Rotate(counterClockwise: true).</summary>
        static void RotateLeft(this SharePopup popup)
        {
            popup.Rotate(true);
        }
    }
}
