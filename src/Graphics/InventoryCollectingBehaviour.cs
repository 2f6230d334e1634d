/*
 * Reacts to inventory gains of a single item type. It plays the sound and the inherited collecting
 * effect at this object's position, then spawns item prefabs at the world origin. A single item
 * spawns immediately, while larger amounts spawn one item every 0.1 seconds, up to maxItemsEffect
 * items.
 */
using System.Collections;
using UnityEngine;
using Gamelogic.Extensions;
using Gamelogic.Extensions.Algorithms;
using IxroMex.Core;
using IxroMex.BackEnd;

namespace IxroMex.Graphics
{            
    public class InventoryCollectingBehaviour : CollectingEffectBehaviour
    {
        public ItemType itemType;
        public GameObject itemPrefab;
        public AudioSource collectSound;
        public int maxItemsEffect = 5;

        void OnEnable()
        {
            GameManager.instance.playerManager.onInventoryUpdated.AddListener(OnInventoryUpdated);
        }

        void OnDisable()
        {
            GameManager.instance.playerManager.onInventoryUpdated.RemoveListener(OnInventoryUpdated);
        }

        private void OnInventoryUpdated(PlayerItem item, int amount)
        {
            // Losses and zero changes are ignored.
            if (amount <= 0) 
                return;

            // play sound, effect first
            if (item.itemType == itemType)
            {
                if (collectSound != null) 
                {
                    collectSound.Play();
                }
                // Collect is inherited from CollectingEffectBehaviour, and with fixedPosition set
                // the effects stay where they are.
                Collect(transform.position);

                // A single item skips the coroutine. For example, an amount of 3 spawns 3 items
                // within 0.2 seconds, and an amount of 9 spawns 5.
                if (amount == 1)
                {
                    Instantiate(itemPrefab, new Vector3(), Quaternion.identity);
                }
                else
                {
                    StartCoroutine(CreateCollectibleItems(Mathf.Min(amount, maxItemsEffect)));
                }
            }
        }

        private IEnumerator CreateCollectibleItems(int numItems)
        {
            for (int i = 0; i < numItems; i++)
            {
                Instantiate(itemPrefab, new Vector3(), Quaternion.identity);
                yield return new WaitForSeconds(0.1f);
            }
        }
    }
}
