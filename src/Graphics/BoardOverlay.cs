/*
 * Spawns one overlay tile per board cell. It fades the overlay material's alpha in while a match
 * plays and back out when the match finishes. Each fade is a coroutine that steps alpha by a fixed
 * amount every timeDelta seconds, and each event stops whichever fade is running before it starts
 * its own. The match listeners are registered only when a material is assigned, so without one the
 * tiles still spawn but never fade.
 */
using System.Collections;
using UnityEngine;
using IxroMex.Core;

namespace IxroMex.Graphics
{    
    public class BoardOverlay : MonoBehaviour, BoardBehaviour.BoardInitializer
    {
        public GameObject tileOverlayPrefab;
        public Material overlayMaterial;

        public float overlayAlpha = 0.3f;
        public float overlayChangingTime = 0.5f;

        private float alphaDelta;
        private const float timeDelta = 0.01f;

        void OnEnable()
        {
            // This is the alpha change per step: with the defaults it is 0.3 / (0.5 / 0.01) = 0.3
            // / 50 = 0.006, so a full fade takes about 50 steps.
            alphaDelta = overlayAlpha / (overlayChangingTime / timeDelta);
            if (overlayMaterial != null)
            {
                GameManager.instance.eventManager.onMatchingStart.AddListener(OnMatchingStart);
                GameManager.instance.eventManager.onMatchingFinish.AddListener(OnMatchingFinish);
            }
            else
            {
                Debug.Log("BoardBehaviour: No Overlay material");
            }
        }

        void OnDisable()
        {
            if (overlayMaterial != null)
            {
                GameManager.instance.eventManager.onMatchingStart.RemoveListener(OnMatchingStart);
                GameManager.instance.eventManager.onMatchingFinish.RemoveListener(OnMatchingFinish);
            }
            else
            {
                Debug.Log("BoardBehaviour: No Overlay material");
            }
        }

        public void OnBoardInit(Board board)
        {
            for (var j = 0; j < board.Columns; j++)
            {
                for (var i = 0; i < board.Rows; i++)
                {
                    // Column j maps to x and row i maps to y, at one world unit per tile, and each
                    // tile is parented under this object.
                    Instantiate(tileOverlayPrefab, new Vector3(j, i), Quaternion.identity, transform);
                }
            }
        }

        private void OnMatchingStart(object sender, System.EventArgs args)
        {
            // A new fade stops the one running, so opposing fades never run at the same time.
            StopAllCoroutines();
            StartCoroutine(IncreaseOverlay());
        }

        private void OnMatchingFinish(object sender, System.EventArgs args)
        {
            StopAllCoroutines();
            StartCoroutine(DecreaseOverlay());
        }

        private IEnumerator IncreaseOverlay()
        {
            while(overlayMaterial.color.a < overlayAlpha)
            {
                Color color = overlayMaterial.color;
                color.a += alphaDelta;
                overlayMaterial.color = color;
                // WaitForSeconds cannot wait less than a frame, so at low frame rates the fade can
                // last longer than overlayChangingTime.
                yield return new WaitForSeconds(timeDelta);
            }
            // The last step can overshoot, so alpha is set to exactly overlayAlpha.
            Color colorFinal = overlayMaterial.color;
            colorFinal.a = overlayAlpha;
            overlayMaterial.color = colorFinal; 
            yield return null;
        }

        private IEnumerator DecreaseOverlay()
        {
            while(overlayMaterial.color.a > 0)
            {
                Color color = overlayMaterial.color;
                color.a -= alphaDelta;
                overlayMaterial.color = color;
                yield return new WaitForSeconds(timeDelta);
            }
            // The last step can go below zero, so alpha is set back to exactly zero.
            Color colorFinal = overlayMaterial.color;
            colorFinal.a = 0;
            overlayMaterial.color = colorFinal; 
            yield return null;
        }
    }
}
