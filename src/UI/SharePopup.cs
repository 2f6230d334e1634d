/*
 * Popup that lets the player pick a share target and rotate the preview image. Each share button
 * records its target and closes the popup. ReleasePopup then restores the default image and raises
 * OnShareChosen with the recorded choice, which stays None when the popup closes without a pick.
 * Rotate only raises OnRotateImage and leaves the pixel work to a subscriber.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace IxroMex.UI
{
    /// <summary>
    /// Share popup
    /// </summary>
    public class SharePopup : Popup
    {
        [Serializable]
        public enum ShareMedia
        {
            None,
            Facebook,
            Twitter,
            Instagram,
            Media
        }

        public Text titleText;
        public Text subtitleText;
        public TextureHolder imageHolder;

        ShareMedia chosenMedia;

        protected override void ReleasePopup()
        {
            imageHolder.ShowDefaultImage();
            OnShareChosen(chosenMedia);
        }

        /// <summary>
        /// Starts with an empty handler, so raising it never needs a null check.
        /// </summary>
        public event Action<ShareMedia> OnShareChosen = (a) => { };

        public void ShareOnFacebook()
        {
            chosenMedia = ShareMedia.Facebook;
            Close();
        }

        public void ShareOnTwitter()
        {
            chosenMedia = ShareMedia.Twitter;
            Close();
        }

        public void ShareOnInstagram()
        {
            chosenMedia = ShareMedia.Instagram;
            Close();
        }

        public void ShareOther()
        {
            chosenMedia = ShareMedia.Media;
            Close();
        }

        public event Action<bool, TextureHolder> OnRotateImage = (a, b) => { };

        public void Rotate(bool counterClockwise)
        {
            OnRotateImage(counterClockwise, imageHolder);
        }
    }
}
