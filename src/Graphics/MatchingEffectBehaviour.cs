/*
 * Plays the inherited collecting effect at a match's position when a finished match used powerType
 * and, if a name filter is set, produced a matching collectible. Each game-ready event decides
 * whether the effect applies: the optional difficulty and stage filters must both match the game
 * being played. Only then is the match-finish listener added, and OnEnable and OnDisable re-add or
 * remove it based on the last decision.
 */
using UnityEngine;
using Gamelogic.Extensions;
using IxroMex.Core;

namespace IxroMex.Graphics
{        
    public class MatchingEffectBehaviour : CollectingEffectBehaviour
    {
        /// <summary>
        /// Optional filter: when apply is set, the effect runs only on this stage.
        /// </summary>
        [System.Serializable]
        public sealed class ApplyStage
        {
            public bool apply;
            public IxroMex.Config.Stage stage;
        }

        /// <summary>
        /// Optional filter: when apply is set, the effect runs only at this difficulty.
        /// </summary>
        [System.Serializable]
        public sealed class ApplyDifficulty
        {
            public bool apply;
            public IxroMex.Config.MissionDifficulty difficulty;
        }

        public ApplyStage applyStage;
        public ApplyDifficulty applyDifficulty;
        public ItemType powerType;
        public MatchingSetting collectibleName;
        /// <summary>
        /// Set by OnGameReady, and tells OnEnable and OnDisable whether the match listener should
        /// be attached.
        /// </summary>
        private bool isApplied;

        void OnEnable()
        {
            GameManager.instance.eventManager.onGameReady.AddListener(OnGameReady);
            if (isApplied)
            {
                GameManager.instance.eventManager.onMatchingFinish.AddListener(OnMatchingFinish);
            }
        }

        void OnDisable()
        {
            GameManager.instance.eventManager.onGameReady.RemoveListener(OnGameReady);
            if (isApplied)
            {
                GameManager.instance.eventManager.onMatchingFinish.RemoveListener(OnMatchingFinish);
            }
        }

        private void OnGameReady(object sender, System.EventArgs args)
        {
            // this buster is applied?
            isApplied = true;

            GameProgressManager progress = GameManager.instance.progressManager;

            // A filter that is switched off never rejects. For example, applyDifficulty set to
            // Crazy while another difficulty is being played turns the effect off for this game.
            if (applyDifficulty.apply && progress.PlayingDifficulty != applyDifficulty.difficulty)
            {
                isApplied = false;
                return;
            }

            if (applyStage.apply 
                    && progress.PlayingStage != applyStage.stage) 
            {
                isApplied = false;
                return;             
            }

            if (isApplied)
            {
                GameManager.instance.eventManager.onMatchingFinish.AddListener(OnMatchingFinish);
            }
        }

        private void OnMatchingFinish(object sender, System.EventArgs args)
        {
            var param = (MatchingAnimationEvent.FinishEvent)args;
            if (param.powerType != powerType)
            {
                return;
            }

            // check if the event name that matched collectibleName?
            if (collectibleName != null && collectibleName.searchText != null && collectibleName.searchText.Length > 0)
            {
                // This is reached only when the search text is not empty, and one collectible with
                // a matching name is enough to play the effect.
                bool matched = false;
                foreach(var collectible in param.collectibles)
                {
                    if (collectibleName.Match(collectible.Name))
                    {
                        matched = true;
                        break;
                    }
                }

                if (!matched)
                {
                    return;
                }
            }

            Collect(param.position);
        }
    }
}
