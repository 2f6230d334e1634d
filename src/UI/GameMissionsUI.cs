/*
 * Shows one counter per collectible mission of the current level and advances those counters as
 * the game reports collected items. Nothing is built until the game-start event, which arrives
 * while the component is enabled. At that point the counters are created, each is wired with
 * collectible names, the effector and the particles, and this object registers with the game's
 * pair collections. Each collection report is then matched against every mission.
 */
using IxroMex.Config;
using IxroMex.Core;
using IxroMex.Graphics;
using Gamelogic.Extensions;
using UnityEngine;

namespace IxroMex.UI {
    public class GameMissionsUI : CollectiblesUI, ICollectibleListener {
        public PointEffectorController effector;
        public ParticleSystem particles;
        public AnimationTrigger missionsReadyAnimation;

        private void OnEnable() {
            // Listen for game start
            Debug.Log("OnGameStart.AddListener@GameCollectibles");
            // The listener is paired with RemoveListener in OnDisable, so game starts are handled
            // only while this component is enabled.
            GameManager.instance.eventManager.onGameStart.AddListener(OnGameStart);
        }

        private void OnDisable() {
            GameManager.instance.eventManager.onGameStart.RemoveListener(OnGameStart);
        }

        // Setup bonus only after all game components has been loaded
        private void OnGameStart(object sender, System.EventArgs args) {
            Debug.Log("OnGameStart@GameCollectibles");
            CollectiblesMission[] missions = Singleton<GamePlayManager>.Instance.levelConfig.missions;
            CreateCounters(missions);
            // The ready animation plays only when the level has at least one mission and an
            // animation is assigned.
            if (missions.Length > 0 && missionsReadyAnimation) {
                missionsReadyAnimation.Trigger();
            }
            // Attach triggers
            Game game = Singleton<GamePlayManager>.Instance.game;
            // Registered only after the counters exist, so OnCollectibleCollect always finds them.
            game.pairCollections.AddListener(this);
        }

        protected override void PostCounterInit(CollectiblesConfig config, GameObject instance) {
            CollectibleBehaviour behaviour = instance.GetComponent<CollectibleBehaviour>();
            behaviour.collectibleNames = config.collectiblesNames;
            behaviour.effector = effector;
            // The particles field is optional; when it is unset, the counter keeps whatever
            // particles its prefab already has.
            if (particles) {
                behaviour.particles = particles;
            }
        }

        // ICollectibleListener implementation
        public void OnCollectibleCollect(Collectibles collectibles) {
            Debug.Log("OnCollectibleCollect: " + collectibles);
            // Browse all missions to update the counter
            CollectiblesMission[] missions = Singleton<GamePlayManager>.Instance.levelConfig.missions;
            // counters[i] belongs to missions[i] because CreateCounters adds one counter per
            // mission in array order; a collectible that matches several missions advances each of
            // their counters.
            for (int i = 0; i < missions.Length; ++i) {
                CollectiblesMission mission = missions[i];
                if (mission.collectibles.collectiblesNames.Match(collectibles.Name)) {
                    // Undate the counter
                    counters[i].UpdateCounter();
                }
            }
        }
    }
}
