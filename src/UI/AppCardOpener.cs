/*
 * Captures an opened popup as a screenshot texture for sharing. CreateAppCard starts a coroutine
 * that opens the popup, rescales it, reads its on-screen pixels into screenshot, and closes it
 * unless dontClosePopup is set. GetTexture returns null, and SocialShare sends null, until that
 * coroutine has finished.
 */
namespace IxroMex.UI
{
    using IxroMex.Graphics;
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.SocialPlatforms;

    public class AppCardOpener : PopupOpener
    {
        public Vector2 sizeScale = new Vector2(1.0f, 1.0f);
        public bool dontClosePopup;

        private Texture2D screenshot;

        public void CreateAppCard()
        {
            StartCoroutine(TakeScreenshot());
        }

        public Texture2D GetTexture()
        {
            return this.screenshot;
        }

        public void SocialShare(string status)
        {
            GameManager.instance.socialManager.SocialShare(SocialManager.ReplaceShareText(status), this.screenshot);
        }

        private IEnumerator TakeScreenshot()
        {
            Popup script = OpenPopup<Popup>();

            // The first wait lets the popup appear before it is rescaled. The second lets the
            // rescaled popup render, since ReadPixels copies what has already been drawn this
            // frame.
            yield return new WaitForEndOfFrame();
            script.transform.localScale = sizeScale;

            yield return new WaitForEndOfFrame();

            Vector3[] corners = new Vector3[4];
            RectTransform rectTransfrom = (RectTransform)script.transform;
            rectTransfrom.GetWorldCorners(corners);

            // Corners 0 and 2 are bottom-left and top-right, and a null camera maps them as a
            // screen-space overlay. For example, (100,200) and (500,800) give a 400x600 capture
            // rect.
            Vector2 p1 = RectTransformUtility.WorldToScreenPoint(null, corners[0]);
            Vector2 p2 = RectTransformUtility.WorldToScreenPoint(null, corners[2]);
            Rect rect = new Rect(p1, p2 - p1);

            Debug.Log("Capture Rect: " + rect);

            this.screenshot = new Texture2D((int)rect.width, (int)rect.height, TextureFormat.RGB24, false);
            this.screenshot.ReadPixels(rect, 0, 0);
            this.screenshot.Apply();

            if (!this.dontClosePopup)
            {
                script.Close();
            }
        }

    }
}
