/*
 * Shows a picture from a URL on the inherited texture. It takes the picture from the player
 * manager's profile-picture cache when present, and otherwise downloads it with WWW and caches the
 * result. Start loads imageUrl, and LoadImage records the URL even when it skips loading.
 */
using UnityEngine;
using System.Collections;

namespace IxroMex.UI
{
    public class ImageLoader : TextureHolder
    {
        public string imageUrl;


        void Start()
        {
            LoadImage(imageUrl);
        }

        public void LoadImage(string url)
        {
            imageUrl = url;
            // Coroutines cannot run on an inactive GameObject, so while inactive, or for an empty
            // URL, the URL is only recorded.
            if(url!=null && url.Length>0 && gameObject.activeInHierarchy)
            {
                var cached = IxroMex.Graphics.GameManager.instance.playerManager.GetProfilePicture(url);
                if (cached == null)
                    StartCoroutine(LoadImageRoutine(url));
                else
                    texture = cached;
            }
        }

        IEnumerator LoadImageRoutine(string url)
        {
            var www = new WWW(url);
            yield return www;
            Texture2D texture=null;

            // On a download error or a missing texture, the current texture stays and nothing is
            // cached.
            if (string.IsNullOrEmpty(www.error))
                texture = www.texture;
             
            if (texture != null)
            {
                this.texture = texture;
                IxroMex.Graphics.GameManager.instance.playerManager.CacheProfilePicture(url, texture);
            }
            
        }

    }
}
