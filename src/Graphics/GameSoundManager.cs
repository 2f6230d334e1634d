/*
 * Plays sound effects in response to game events. While enabled, it listens to the game-wide event
 * manager. On game start it also connects each board tile's select, mismatch, unmatchable and hint
 * events to audio sources. Matching events pick sounds from two tables: by the match's power type
 * in matchingSounds, and by collectible name in collectibleSounds. Start-of-match and end-of-match
 * sounds come from different fields of the same entries, and a lookup that finds nothing returns
 * null, which plays nothing.
 */
using Gamelogic.Extensions;
using UnityEngine;
using System;
using IxroMex.Utils;
using IxroMex.Core;

namespace IxroMex.Graphics
{
    public class GameSoundManager : MonoBehaviour
    {
        /// <summary>
        /// One row of the per-type table. The first row whose itemType equals a match's power type
        /// supplies that match's start, end and bonus sounds. Any of the three may be left
        /// unassigned, because callers skip a null source.
        /// </summary>
        [Serializable]
        public sealed class MatchingSound
        {
            public ItemType itemType;
            public AudioSource matchingSound;
            public AudioSource matchedSound;
            public AudioSource bonusSound;
        }

        /// <summary>
        /// Sounds for collectibles, chosen by testing a collectible's name with nameMatching.
        /// matchingSound plays when a match starts and collectibleSound when it finishes. Entries
        /// are tried in array order and the first one whose pattern matches wins, so order decides
        /// between overlapping patterns.
        /// </summary>
        [Serializable]
        public sealed class CollectibleSound
        {
            public MatchingSetting nameMatching;
            public RandomSound matchingSound;
            public RandomSound collectibleSound;
        }

        public AudioSource selectSound;
        public AudioSource deselectSound;
        public AudioSource mismatchedSound;
        public AudioSource unmatchableSound;
        public MatchingSound[] matchingSounds;
        public CollectibleSound[] collectibleSounds;
        public AudioSource hintSound;
        public AudioSource shuffleSound;

        /// <summary>
        /// Subscribing here and removing the same method groups in OnDisable keeps a disabled
        /// manager from playing sounds. Both methods need GameManager.instance to exist when they
        /// run.
        /// </summary>
        void OnEnable()
        {
            var eventManager = GameManager.instance.eventManager;
            eventManager.onGameStart.AddListener(OnGameStart);
            eventManager.onGameResume.AddListener(OnGameResume);
            eventManager.onMatchingStart.AddListener(OnMatchingStart);
            eventManager.onMatchingFinish.AddListener(OnMatchingFinish);
        }

        void OnDisable()
        {
            var eventManager = GameManager.instance.eventManager;
            eventManager.onGameStart.RemoveListener(OnGameStart);
            eventManager.onGameResume.RemoveListener(OnGameResume);
            eventManager.onMatchingStart.RemoveListener(OnMatchingStart);
            eventManager.onMatchingFinish.RemoveListener(OnMatchingFinish);
        }

        private void OnGameStart(object sender, EventArgs args)
        {
            var tileBehaviours = GamePlayManager.Instance.boardBehaviour.tileBehaviours.Values;
            foreach (var behaviour in tileBehaviours)
            {
                behaviour.onTileSelect.AddListener(OnTileSelect);
                // These delegates are bound to the AudioSource objects held in the fields at this
                // moment. Assigning another source to a field later does not change what
                // already-subscribed tiles play.
                behaviour.onTileMismatched.AddListener(mismatchedSound.Play);
                behaviour.onTileUnmatchable.AddListener(unmatchableSound.Play);
                behaviour.onTileHint.AddListener(hintSound.Play);
            }
        }

        private void OnGameResume(object sender, EventArgs args)
        {
            // The cast assumes onGameResume always carries a GameResumeEvent; any other args type
            // throws InvalidCastException. Only a resume flagged as revived plays the shuffle
            // sound.
            var resumeEvent = (GameResumeEvent)args;
            if (resumeEvent.revived)
            {
                shuffleSound.Play();
            }
        }

        private void OnTileSelect(bool select)
        {
            if (select)
            {
                selectSound.Play();
            }
            else
            {
                deselectSound.Play();
            }
        }

		private void OnMatchingStart (object sender, EventArgs args)
		{
			var animationArgs = (MatchingAnimationEvent)args;
			var matchingSound = GetMatchingSound (animationArgs.powerType);
			// The isPlaying check stops back-to-back matches of the same type from restarting a
			// matching sound that is still playing.
			if (matchingSound != null && !matchingSound.isPlaying) {
				Debug.Log ("OnMatchingStart@PlaySound: " + matchingSound.name);
				matchingSound.Play ();
			}
			// The collectibles come from the finish event carried inside the start args. This uses
			// the string overload of GetMatchingSound, so collectible start sounds are looked up
			// in collectibleSounds, not in matchingSounds.
			foreach (var collectibles in animationArgs.finishEvent.collectibles) {
				var randSound = GetMatchingSound (collectibles.Name);
				if (randSound != null) {
					Debug.Log ("OnMatchingFinish@PlaySound: " + randSound.name);
					randSound.Play ();
				}
			}
		}

		private void OnMatchingFinish (object sender, EventArgs args)
		{
			var finishEvent = (MatchingAnimationEvent.FinishEvent)args;
			var matchedSound = GetMatchedSound (finishEvent.powerType);
			// Unlike the start sound, matched and bonus sounds have no isPlaying guard. Both can
			// play for the same match when the row supplies both.
			if (matchedSound != null) {
				Debug.Log ("OnMatchingFinish@PlaySound: " + matchedSound.name);
				matchedSound.Play ();
			}
			var bonusSound = GetBonusSound (finishEvent.powerType);
			if (bonusSound != null) {
				Debug.Log ("OnMatchingFinish@PlaySound: " + bonusSound.name);
				bonusSound.Play ();
			}
			foreach (var collectibles in finishEvent.collectibles) {
				var randSound = GetCollectibleSound (collectibles.Name);
				if (randSound != null) {
					Debug.Log ("OnMatchingFinish@PlaySound: " + randSound.name);
					randSound.Play ();
				}
			}
		}


        /// <summary>
        /// Linear scan in which the first row with an equal itemType wins, so later rows with the
        /// same type are never reached. GetMatchedSound and GetBonusSound repeat this scan and
        /// return other fields of the same row.
        /// </summary>
        private AudioSource GetMatchingSound(ItemType itemType)
        {
            foreach (var matchingSound in matchingSounds)
            {
                if (matchingSound.itemType == itemType)
                {
                    return matchingSound.matchingSound;
                }
            }
            return null;
        }

        private AudioSource GetMatchedSound(ItemType itemType)
        {
            foreach (var matchingSound in matchingSounds)
            {
                if (matchingSound.itemType == itemType)
                {
                    return matchingSound.matchedSound;
                }
            }
            return null;
        }

        private AudioSource GetBonusSound(ItemType itemType)
        {
            foreach (var matchingSound in matchingSounds)
            {
                if (matchingSound.itemType == itemType)
                {
                    return matchingSound.bonusSound;
                }
            }
            return null;
        }

        /// <summary>
        /// Same first-match scan as GetMatchingSound(string), but returns the finish-time
        /// collectible sound. Null means no entry's pattern accepted the name.
        /// </summary>
        private RandomSound GetCollectibleSound(string name)
        {
            foreach (var collectibleSound in collectibleSounds)
            {
                if (collectibleSound.nameMatching.Match(name))
                {
                    return collectibleSound.collectibleSound;
                }
            }
            return null;
        }

        private RandomSound GetMatchingSound(string name)
        {
            foreach (var collectibleSound in collectibleSounds)
            {
                if (collectibleSound.nameMatching.Match(name))
                {
                    return collectibleSound.matchingSound;
                }
            }
            return null;
        }
    }
}
