/*
 * Shows a star rating by setting the first N holders to the yellow sprite and the rest to grey.
 * The stars appear either all at once or one at a time with a delay.
 */
using System;
using System.Collections;
using UnityEngine;
using Gamelogic.Extensions;
using UnityEngine.UI;

namespace IxroMex.Graphics
{        
    public class RatingStars : MonoBehaviour
    {
        [Serializable]
        public sealed class SpriteHoder
        {
            public SpriteRenderer renderer;
            public Image image;
           
            /// <summary>
            /// Write-only property that passes the sprite to whichever of the renderer and the UI
            /// image is assigned.
            /// </summary>
            public Sprite sprite 
            {
                set 
                {
                    if (renderer != null)
                    {
                        renderer.sprite = value;
                    }
                    if (image != null)
                    {
                        image.sprite = value;
                    }
                }
            }
        }
        public Sprite yellowStar;
        public Sprite greyStar;
        public SpriteHoder[] starHolders;

        public void ShowStars(int stars)
        {
            foreach (var star in starHolders)
            {
                star.sprite = greyStar;
            }
            // Ratings above the number of holders are capped: for example, 5 stars with 3 holders
            // lights 3.
            for (int i = 0; i < Mathf.Min(stars, starHolders.Length); i++)
            {
                starHolders[i].sprite = yellowStar;
            }
        }

        public void ShowStars(int stars, float delayPerStar)
        {
            // Restarting cancels any reveal that is still running.
            StopAllCoroutines();
            StartCoroutine(ShowStarsRoutine(stars, delayPerStar));
        }

        private IEnumerator ShowStarsRoutine(int stars, float delayPerStar)
        {
            ShowStars(0);
            for (int star = 1; star <= stars; star++)
            {
                ShowStars(star);
                // The delay follows each star, so 3 stars at 0.5 seconds show the third star after
                // 1 second, and the routine ends at 1.5 seconds.
                yield return new WaitForSeconds(delayPerStar);
            }
        }

    }
}
