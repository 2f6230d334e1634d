/*
 * Keeps a tile item kinematic with its collider off. When its tile reports that the item was
 * removed by a Clearance power, it spawns a physics-driven copy on effectLayer that falls under
 * gravity and is destroyed after autoDestroyTimeout. The listener is attached to the TileBehaviour
 * found in the parents, and without one nothing happens.
 */
using UnityEngine;
using Gamelogic.Extensions;
using IxroMex.Core;

namespace IxroMex.Graphics
{    
    public class PhysicEffectItem : MonoBehaviour
    {
        public int effectLayer;
        public float effectorZOrder;
        public float gravityScale = 1f;
        public float autoDestroyTimeout = 2f;

        private Rigidbody2D rigidBody;
        private Collider2D collider;
        private TileBehaviour tileBehaviour;

        void Awake()
        {
            rigidBody = GetComponent<Rigidbody2D>();
            rigidBody.bodyType = RigidbodyType2D.Kinematic;
            collider = GetComponent<Collider2D>();
            collider.enabled = false;
            tileBehaviour = GetComponentInParent<TileBehaviour>();
        }

        void OnEnable()
        {
            if (tileBehaviour != null)
            {
                tileBehaviour.onTileItemUpdate.AddListener(OnTileItemUpdate);
            }
        }

        void OnDisable()
        {
            if (tileBehaviour != null)
            {
                tileBehaviour.onTileItemUpdate.RemoveListener(OnTileItemUpdate);
            }
        }

        private void OnTileItemUpdate(IItemAttachable item, bool added, ItemType power)
        {
            if (added) 
            {
                return;
            }

            if (power == ItemType.Clearance)
            {
                // The copy is made from this whole object, so its own Awake first makes it
                // kinematic again, and EnablePhysic then makes it dynamic. Because the copy is
                // created without a parent, it finds no TileBehaviour and never spawns copies of
                // its own.
                GameObject go = Instantiate(gameObject, transform.position, Quaternion.identity);
                go.layer = effectLayer;
                go.transform.SetZ(effectorZOrder);
                // lossyScale keeps the world-space size the item had inside the tile hierarchy.
                go.transform.localScale = gameObject.transform.lossyScale;
                IxroMex.Graphics.Animations.SpriterBaseAnimation[] animations = go.GetComponentsInChildren<IxroMex.Graphics.Animations.SpriterBaseAnimation>();
                foreach (var animation in animations)
                {
                    animation.spriterHolder.prefab = null;
                }
                go.GetComponent<PhysicEffectItem>().EnablePhysic();
                Destroy(go, autoDestroyTimeout);
            }
        }

        private void EnablePhysic()
        {
            rigidBody.gravityScale = gravityScale;
            rigidBody.bodyType = RigidbodyType2D.Dynamic;
            collider.enabled = true;
        }
    }
}
