using System.Collections.Generic;
using IxroMex.Config;
using UnityEngine;

namespace IxroMex.UI {
    public class CollectiblesUI : MonoBehaviour {

        // Counter prefab and corresponed collectible configuration, for instantiating counter item
        [System.Serializable]
        public class PrefabSetting {
            public CollectiblesConfig collectibleConfig;
            public GameObject counterPrefab;
        }

        public PrefabSetting[] counterPrefabs;
        public Transform holder;
        protected List<MissionCounter> counters = new List<MissionCounter>();

        // Create list of counters based on configurations
        public void CreateCounters(CollectiblesMission[] missions) {
            // Earlier counters are removed first so repeated calls do not stack them.
            ClearCounters();
            if (holder == null) {
                // Default to on object
                holder = transform;
            }
            foreach (CollectiblesMission mission in missions) {
                // Find corresponded counter prefab object
                CollectiblesConfig collectibles = mission.collectibles;
                // Lookup is by config reference; a mission with no matching setting yields null
                // and fails on Instantiate.
                GameObject counterPrefab = GetCounterPrefab(collectibles);

                // Create counter from given prefab
                GameObject counterObject = Instantiate(counterPrefab);
                counterObject.transform.SetParent(holder, false);

                // Initiate counter
                MissionCounter counter = counterObject.GetComponent<MissionCounter>();
                counter.Init(mission);

                // Register counter
                counters.Add(counter);

                PostCounterInit(collectibles, counterObject);
            }
        }

        // Hook method to help do things after counter initialization
        protected virtual void PostCounterInit(CollectiblesConfig config, GameObject instance) {
            // Nothing
        }

        // Clear list of created counters
        protected void ClearCounters() {
            // Remove all existing counters
            foreach (MissionCounter counter in counters) {
                // Destroy is deferred, so old counters linger until the end of frame.
                Destroy(counter.gameObject);
            }
            counters.Clear();
        }

        // Find counter prefab which corresponded with given configuration
        private GameObject GetCounterPrefab(CollectiblesConfig collectibleConfig) {
            foreach (PrefabSetting prefabSetting in counterPrefabs) {
                if (prefabSetting.collectibleConfig == collectibleConfig) {
                    return prefabSetting.counterPrefab;
                }
            }
            return null;
        }
    }
}
