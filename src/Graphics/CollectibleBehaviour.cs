/*
 * When a match animation finishes, spawns a burst of collectible item prefabs at the match
 * position for each collectible whose name passes the configured name filter. It then plays the
 * effector and particles once at this object's position. For each collectible, a coroutine spawns
 * one item every 0.1 seconds, up to maxItemsEffect items.
 */
using System.Collections;
using UnityEngine;
using IxroMex.Core;

namespace IxroMex.Graphics
{        
    public class CollectibleBehaviour : MonoBehaviour
    {
        public PointEffectorController effector;
        public ParticleSystem particles;
        public MatchingSetting collectibleNames;
        public GameObject collectibleItemPrefab;
        public int maxItemsEffect = 5;

        void OnEnable()
        {
            GameManager.instance.eventManager.onMatchingFinish.AddListener(OnMatchingFinish);
        }

        void OnDisable()
        {
            GameManager.instance.eventManager.onMatchingFinish.RemoveListener(OnMatchingFinish);
        }

        private void OnMatchingFinish(object sender, System.EventArgs args)
        {
            // The cast expects onMatchingFinish to carry a MatchingAnimationEvent.FinishEvent, and
            // any other args type throws here.
            var arg = (MatchingAnimationEvent.FinishEvent)args;
            if (arg.collectibles == null)
            {
                return;
            }

            bool played = false;
            foreach( var collectible in arg.collectibles)
            {
                if (collectibleNames.Match(collectible.Name))
                {
                    // Quantity is capped: for example, 12 collected with the default cap of 5
                    // spawns 5 items.
                    StartCoroutine(CreateCollectibleItems(Mathf.Min(collectible.Quantity, maxItemsEffect), arg.position));
                    played = true;
                }
            }

            // The effect plays only once, even when several collectibles matched.
            if (played)
            {
                PlayCollectibleEffect(transform.position);
            }
        }

        private IEnumerator CreateCollectibleItems(int numItems, Vector3 position)
        {
            for (int i = 0; i < numItems; i++)
            {
                Instantiate(collectibleItemPrefab, position, Quaternion.identity);
                yield return new WaitForSeconds(0.1f);
            }
        }

        private void PlayCollectibleEffect(Vector2 position)
        {
            if (effector != null)
            {
                effector.SetEffectorSource(position);
                effector.Play();
            }
            if (particles != null)
            {
                particles.transform.position = position;
                particles.Play();
            }
        }
    }
}
