/*
 * Opens the share popup with an image: either a screen capture taken at the end of the frame or a
 * texture supplied by the caller. It then listens to the popup's rotate and share events. A
 * rotation rebuilds the texture with width and height swapped, and a share choice sends the text
 * and image to the chosen service, reports completion and destroys the texture. Instagram reports
 * completion later, from its posting callback. All these steps share the screenshot field, so a
 * new capture or rotation replaces it.
 */
using IxroMex.Graphics;
using NatCamU.Core.Utilities;
using System;
using SA.Common.Pattern;
using UnityEngine;

namespace IxroMex.UI
{
    /// <summary>
    /// Capture screenshot and open share popup
    /// </summary>
    public class ScreenshotShareOpener : PopupOpener
    {
        public string popupTitle;
        public string popupSubtitle;
        [Multiline] public string shareDesc;

        /// <summary>
        /// Starts as an empty delegate so it can be invoked without a null check.
        /// </summary>
        public Action<SharePopup.ShareMedia> OnActionComplete = (a) => { };

        Texture2D screenshot;

        public void OpenPopup()
        {
            StartCoroutine(TakeScreenshot());
        }

        public void OpenPopup(int rotation)
        {
            StartCoroutine(TakeScreenshot(rotation));
        }

        /// <summary>
        /// The supplied texture becomes the shared screenshot, so it is destroyed when the share
        /// choice is handled on popup release.
        /// </summary>
        public void OpenPopup(Texture2D texture)
        {
            screenshot = texture;
            _OpenPopup(0);
        }

        private System.Collections.IEnumerator TakeScreenshot(int rotation = 0)
        {
            // Waiting for the end of the frame lets rendering finish, so ReadPixels captures the
            // completed frame.
            yield return new WaitForEndOfFrame();

            int width = Screen.width;
            int height = Screen.height;

            // An RGB24 texture without mipmaps holds a full-screen copy, and Apply uploads the
            // read pixels so the popup can display them.
            screenshot = new Texture2D(width, height, TextureFormat.RGB24, false);
            screenshot.ReadPixels(new Rect(0, 0, width, height), 0, 0);
            screenshot.Apply();

            _OpenPopup(rotation);
        }

        private void _OpenPopup(int rotation)
        {
            SharePopup popup = OpenPopup<SharePopup>();
            if (popupTitle != null && popupTitle.Length > 0)
            {
                popup.titleText.text = popupTitle;
            }
            if (popupSubtitle != null && popupSubtitle.Length > 0)
            {
                popup.subtitleText.text = popupSubtitle;
            }
            popup.imageHolder.texture = screenshot;
            popup.OnShareChosen += PopupScript_OnShareChosen;
            popup.OnRotateImage += PopupScript_OnRotateImage;

            // A nonzero rotation is applied once, right after opening: a negative value rotates
            // counterclockwise and a positive value clockwise.
            if (rotation != 0)
            {
                PopupScript_OnRotateImage(rotation < 0, popup.imageHolder);
            }
        }

        private void PopupScript_OnRotateImage(bool counterClockwise, TextureHolder imageHolder)
        {
            // do rotate image
            int w = screenshot.width;
            // The pixels are rotated into a new buffer of the same length. A 1080x1920 image
            // becomes 1920x1080, which is why the replacement texture below swaps width and
            // height.
            int h = screenshot.height;
            var oldPixels = screenshot.GetPixels32();
            var newPixels = new Color32[oldPixels.Length];
            Utilities.RotateImage(newPixels, oldPixels, w, h, counterClockwise ? (byte)3 : (byte)1);

            // clear previous screenshot
            GameObject.Destroy(screenshot);

            // create new screenshot with h,w in reversed order
            screenshot = new Texture2D(h, w, TextureFormat.RGB24, false);
            screenshot.SetPixels32(newPixels);
            screenshot.Apply();

            // update image holder
            imageHolder.texture = screenshot;
        }

        /// <summary>
        /// The popup raises this on every release, including with None when no target was picked,
        /// so the screenshot is destroyed at the end in every case.
        /// </summary>
        private void PopupScript_OnShareChosen(SharePopup.ShareMedia media)
        {
            string text = SocialManager.ReplaceShareText(shareDesc);
            Debug.Log("OnShareChosen on " + media + ": " + text);

            switch (media)
            {
                case SharePopup.ShareMedia.Facebook:
                    GameManager.instance.socialManager.FacebookShare(text, screenshot);
                    break;
                case SharePopup.ShareMedia.Twitter:
                    GameManager.instance.socialManager.TwitterShare(text, screenshot);
                    break;
                case SharePopup.ShareMedia.Instagram:
                    SPInstagram.OnPostingCompleteAction += OnPostingInstagramComplete;
                    Singleton<SPInstagram>.Instance.Share(screenshot, text);
                    break;
                case SharePopup.ShareMedia.Media:
                    SPShareUtility.ShareMedia(Application.productName, text, screenshot);
                    break;
            }

            // None reports nothing, and Instagram reports from OnPostingInstagramComplete instead.
            if (media != SharePopup.ShareMedia.None && media != SharePopup.ShareMedia.Instagram)
            {
                OnActionComplete(media);
            }

            GameObject.Destroy(screenshot);
        }

        private void OnPostingInstagramComplete(InstagramPostResult res)
        {
            // Unsubscribing first means each Instagram post reports completion only once.
            SPInstagram.OnPostingCompleteAction -= OnPostingInstagramComplete;

            OnActionComplete(SharePopup.ShareMedia.Instagram);
        }
    }
}
