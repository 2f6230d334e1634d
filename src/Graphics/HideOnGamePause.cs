/*
 * Deactivates every listed object when the game pauses or ends, and reactivates all of them when
 * the game resumes.
 */
using UnityEngine;
using IxroMex.Core;

namespace IxroMex.Graphics
{    
    public class HideOnGamePause : MonoBehaviour
    {
        public GameObject[] applyGameObjects;

        void OnEnable()
        {
            GameManager.instance.eventManager.onGamePause.AddListener(OnHide);
            // Game over hides the same objects as pause, and only resume shows them again.
            GameManager.instance.eventManager.onGameOver.AddListener(OnHide);
            GameManager.instance.eventManager.onGameResume.AddListener(OnShow);
        }

        void OnDisable()
        {
            GameManager.instance.eventManager.onGamePause.RemoveListener(OnHide);
            GameManager.instance.eventManager.onGameOver.RemoveListener(OnHide);
            GameManager.instance.eventManager.onGameResume.RemoveListener(OnShow);
        }

        private void OnShow(object sender, System.EventArgs args)
        {
            // Every entry must be set: a null or destroyed slot throws, and the objects after it
            // are not updated.
            foreach(var go in applyGameObjects)
            {
                go.SetActive(true);
            }
        }

        private void OnHide(object sender, System.EventArgs args)
        {
            foreach(var go in applyGameObjects)
            {
                go.SetActive(false);
            }
        }
    }
}
