using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using TouchScript.Gestures;
using IxroMex.Core;

namespace IxroMex.Graphics
{
    /// <summary>
    /// The view of one board tile. A tap selects its tile, each change of the tile is raised on the
    /// matching onTile event for the prefab's effects, and an item view is kept per item from the
    /// level's item prefab. It adds a TapGesture when none exists.
    /// </summary>
    public class TileBehaviour : MonoBehaviour
    {
        /// <summary>
        /// How long the matching animation plays before the pair's finish is raised.
        /// </summary>
        public float matchingDuration = 0.5f;

        public TileSelectionEvent onTileSelect = new TileSelectionEvent();
        public TileItemEvent onTileItemUpdate = new TileItemEvent();
        public UnityEvent onTileMismatched = new UnityEvent();
        public UnityEvent onTileUnmatchable = new UnityEvent();
        public UnityEvent onTileHint = new UnityEvent();
        public UnityEvent onTileAttention = new UnityEvent();
        /// <summary>
        /// Invoked with this tile's MatchingAnimationEvent when its pair is matched.
        /// </summary>
        public GameEvent OnTileMatching = new GameEvent();

        [HideInInspector] public Tile tile;

        private TapGesture gesture;
        private Dictionary<IItemAttachable, GameObject> itemViews = new Dictionary<IItemAttachable, GameObject>();

        private void Awake()
        {
            gesture = GetComponent<TapGesture>();
            if (gesture == null)
            {
                gesture = (TapGesture)gameObject.AddComponent(typeof(TapGesture));
            }
            OnTileMatching.AddListener(OnMatching);
        }

        private void OnEnable()
        {
            gesture.Tapped += OnTapped;
        }

        private void OnDisable()
        {
            gesture.Tapped -= OnTapped;
        }

        private void OnTapped(object sender, EventArgs e)
        {
            GamePlayManager.Instance.SelectTile(tile);
        }

        public void OnTileChanged(TileChanges change, IItemAttachable item, ItemType causePower)
        {
            switch (change)
            {
                case TileChanges.Selected:
                    onTileSelect.Invoke(true);
                    break;

                case TileChanges.Deselected:
                    onTileSelect.Invoke(false);
                    break;

                case TileChanges.Moved:
                    transform.localPosition = new Vector3(tile.position.col, tile.position.row);
                    break;

                case TileChanges.Clear:
                    foreach (GameObject view in itemViews.Values)
                    {
                        Destroy(view);
                    }
                    itemViews.Clear();
                    break;

                case TileChanges.ItemAdded:
                    GameObject prefab = GamePlayManager.Instance.levelConfig.GetItemPrefab(item.GetItemGroup());
                    if (prefab != null)
                    {
                        itemViews[item] = Instantiate(prefab, transform);
                    }
                    onTileItemUpdate.Invoke(item, true, causePower);
                    break;

                case TileChanges.ItemRemoved:
                    // Raised first, so the item view still exists for its listeners.
                    onTileItemUpdate.Invoke(item, false, causePower);
                    GameObject itemView;
                    if (itemViews.TryGetValue(item, out itemView))
                    {
                        Destroy(itemView);
                        itemViews.Remove(item);
                    }
                    break;
            }
        }

        public void OnTileAttention()
        {
            onTileAttention.Invoke();
        }

        public void OnTileHint()
        {
            onTileHint.Invoke();
        }

        public void OnTileMismatched()
        {
            onTileMismatched.Invoke();
        }

        public void OnTileUnmatchable()
        {
            onTileUnmatchable.Invoke();
        }

        /// <summary>
        /// The matched item views leave the tile's list at once, so the Clear that follows the match
        /// leaves them to the animation.
        /// </summary>
        private void OnMatching(object sender, EventArgs args)
        {
            List<GameObject> views = new List<GameObject>(itemViews.Values);
            itemViews.Clear();
            StartCoroutine(MatchingRoutine((MatchingAnimationEvent)args, views));
        }

        private IEnumerator MatchingRoutine(MatchingAnimationEvent animationEvent, List<GameObject> views)
        {
            yield return new WaitForSeconds(matchingDuration);
            foreach (GameObject view in views)
            {
                Destroy(view);
            }
            if (animationEvent.finishEvent != null)
            {
                GameManager.instance.eventManager.OnMatchingFinish(this, animationEvent.finishEvent);
            }
        }
    }
}
