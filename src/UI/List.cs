/*
 * Generic list view: ListUI instantiates one prefab per item under contentHolder, hands each item
 * to the prefab's ListItemBase component and grows the content height to fit. ListItemBase stores
 * its item and draws it through ShowItem. PrepareItemPrefab runs before each instantiation so
 * subclasses can change the prefab first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace IxroMex.UI
{
    public abstract class ListItemBase<T> : MonoBehaviour
    {
        public T item;

        protected abstract void ShowItem ();

        public void SetItem(T item)
        {
            this.item = item;
            ShowItem ();
        }
    }

    public class ListUI<T> : MonoBehaviour
    {
        public GameObject itemPrefab;
        public Transform contentHolder;

        public float itemHeight;
        public float minContentHeight=800;

        protected List<ListItemBase<T>> itemScripts = new List<ListItemBase<T>>();

        protected virtual void PrepareItemPrefab(T item)
        {
        }

        public void ShowItems(ICollection<T> items, bool append=false)
        {
            if (!append)
                ClearItems ();
            
            foreach(var item in items)
            {
                PrepareItemPrefab (item);
                var go = Instantiate (itemPrefab);
                go.transform.SetParent (contentHolder, worldPositionStays: false);

                // The prefab must carry a ListItemBase<T> component for this same T.
                var itemScript = go.GetComponent<ListItemBase<T>> ();
                itemScript.SetItem(item);
                itemScripts.Add (itemScript);
            }
            var rect = contentHolder as RectTransform;
            // The height leaves room for two extra rows and never drops below minContentHeight;
            // e.g. with item height 100, 10 items give 1200 and 3 items give the default 800.
            rect.sizeDelta = new Vector2(rect.sizeDelta.x, Mathf.Max(minContentHeight, (itemScripts.Count+2) * itemHeight));
        }

        public void ClearItems()
        {
            itemScripts.Clear ();
            for (int i = 0; i < contentHolder.childCount; ++i) 
            {
                var tr = contentHolder.GetChild(i);
                // Destroy takes effect at the end of the frame, so childCount stays the same
                // during this loop and indexing by i reaches every child.
                Destroy(tr.gameObject);
            }
        }

        public ListItemBase<T> GetItem(T item)
        {
            foreach (var itemScript in itemScripts) 
            {
                // Matches with the item's Equals and returns the first matching row, or null if
                // none matches.
                if (itemScript.item.Equals(item))
                    return itemScript;
            }
            return null;
        }
    }
}
