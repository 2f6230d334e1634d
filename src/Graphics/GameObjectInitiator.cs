/*
 * Instantiates objectPrefab and keeps the latest instance, so that CreateOrReplace can destroy it
 * before making a new one. Unless rootParent is set, a missing parent is looked up by
 * findParentTag, either once at Start or on every creation when findParentOnDemand is set. When
 * there is still no parent, the instance goes to the scene root.
 */
using UnityEngine;

namespace IxroMex.Graphics
{
    public class GameObjectInitiator : MonoBehaviour
    {
        public GameObject objectPrefab;
        public Transform parent;
        public bool rootParent;
        public string findParentTag;
        public bool findParentOnDemand;
        public float autoDestroyDuration;
        public bool keepPosition;

        private GameObject recentInstance;

        void Start()
        {
            if (parent == null && !rootParent && !findParentOnDemand)
            {
                parent = GameObject.FindWithTag(findParentTag).transform;
            }
        }

        public void CreateOrReplace()
        {
            if (recentInstance != null)
            {
                Destroy(recentInstance.gameObject);
                recentInstance = null;
            }
            CreateInstance();
        }


        public void CreateObject()
        {
            CreateInstance();
        }

        public T CreateObject<T>()
        {
            GameObject go = CreateInstance();
            return go.GetComponent<T>();
        }

        private GameObject CreateInstance()
        {
            if (!rootParent && findParentOnDemand)
            {
                parent = GameObject.FindWithTag(findParentTag).transform;
            }
            recentInstance = Instantiate(objectPrefab);
            // Passing false keeps the prefab's local transform, now relative to the new parent.
            recentInstance.transform.SetParent(parent, false);
            if (!keepPosition)
            {
                // Unless keepPosition is set, the instance is placed at this initiator's world
                // position.
                recentInstance.transform.position = transform.position;
            }

            if (autoDestroyDuration > 0)
            {
                Destroy(recentInstance, autoDestroyDuration);
            }
            return recentInstance;
        }

    }
}
