/*
 * Draws the level's remaining play time as a bar that drains from the estimated play time toward
 * zero. Star markers sit at the two-star and three-star time limits and at the bar's end. After
 * the star intro, each frame highlights the bar with a sound as the next star's limit comes within
 * highlightingRange, and removes a star with a sound once collectedStars drops below its rank.
 * FreezePlayTime calls BonusPlayTime on the level and holds the bar with an hourglass until play
 * time again reaches the value it had at the call. While the level is paused the highlight is
 * turned off.
 */
using System;
using System.Collections;

using UnityEngine;
using UnityEngine.UI;

using Gamelogic.Extensions;

using IxroMex.Utils;
using IxroMex.Config;
using IxroMex.Core;
using IxroMex.Graphics;

namespace IxroMex.UI {

	public class PlayTimeBar : MonoBehaviour {

		/// <summary>
		/// Seconds before a star's limit at which the bar starts highlighting.
		/// </summary>
		public float highlightingRange = 15f;

		public Transform starsHolder;
		public GameObject starInstance;
		public SoundPlaylist starDismissSound;

		public AnimationToggle highlightingToggle;


		public GameObject hourglassInstance;
		public AnimationToggle pausingToggle;

		public AudioSource highlightingSound;

		ProgressBar progressBar;

		Animator starAnimator;
		Animator starAnimator2;
		Animator starAnimator3;

		LevelCompletion levelCompletion;

		bool initialized;
		bool highlighting;
		bool hourglassShowing;

		/// <summary>
		/// Play time recorded when a freeze begins; a negative value means no freeze is in
		/// progress.
		/// </summary>
		float freezingPlayTime = -1f;

		void Awake(){
			progressBar = GetComponentInChildren<ProgressBar>();
		}

		void OnEnable(){
			GameManager.instance.eventManager.onGameStart.AddListener (OnGameStart);
			GameManager.instance.eventManager.onGameOver.AddListener (OnGameOver);
		}

		void OnDisable(){
			GameManager.instance.eventManager.onGameStart.RemoveListener (OnGameStart);
			GameManager.instance.eventManager.onGameOver.RemoveListener (OnGameOver);
		}

		void OnGameStart(object sender, EventArgs args){
			Debug.Log ("OnGameStart@PlayTimeBar");

			levelCompletion = Singleton<GamePlayManager>.Instance.levelConfig.levelCompletion;

			progressBar.minValue = 0f;
			progressBar.maxValue = levelCompletion.estimatedPlayTime;
			progressBar.Value = progressBar.maxValue;

			StartCoroutine (CreateStarsAnimation ());
		}

		/// <summary>
		/// At game over only the one-star marker can go, and only with no stars collected; it is
		/// destroyed at once, not after the 2-second delay used during play.
		/// </summary>
		void OnGameOver(object sender, EventArgs args){
			HighlightTimebar (false);

			if (starAnimator != null && levelCompletion.collectedStars < 1) {
				Destroy (starAnimator.gameObject);
				starAnimator = null;

				if (starDismissSound != null) {
					starDismissSound.Play ();
				}
			}
		}

		/// <summary>
		/// Only one freeze can run at a time. The method returns false while one is running, so the
		/// caller keeps its item.
		/// </summary>
		public bool FreezePlayTime(float seconds){
			if (freezingPlayTime >= 0) {
				return false;
			}

			freezingPlayTime = levelCompletion.playTime;
			levelCompletion.BonusPlayTime (seconds);

			return true;
		}

		void LateUpdate(){
			// Nothing runs until the star intro coroutine sets initialized.
			if (!initialized) {
				return;
			}

			if (levelCompletion.IsPause) {
				HighlightTimebar (false);
				return;
			}

			// While frozen the bar value is not updated, so it holds still. Once playTime is back
			// at or past the recorded value, ContinuePlayTime is called and the hourglass is
			// hidden.
			if (freezingPlayTime >= 0) {
				if (levelCompletion.playTime >= freezingPlayTime) {
					freezingPlayTime = -1f;
					levelCompletion.ContinuePlayTime ();
					ShowHourglass (false);
				} else {
					ShowHourglass (true);
				}

				return;
			}

			// The bar shows remaining time: an estimate of 120 with 45 played gives 75.
			progressBar.Value = levelCompletion.estimatedPlayTime - levelCompletion.playTime;

			if (starAnimator3 != null) {
				// With an estimate of 120, a three-star time of 60 and a range of 15, highlighting
				// starts once value minus 15 is at most 60, which is at 75 seconds left.
				if (progressBar.Value - highlightingRange <= levelCompletion.estimatedPlayTime - levelCompletion.minPlayTimeForThreeStars) {
					HighlightTimebar (true);
				}

				// Losing the star plays its Hide animation, destroys it after 2 seconds and ends
				// the highlight, so the next star's check can start the highlight again.
				if (levelCompletion.collectedStars < 3) {
					starAnimator3.SetBool ("Hide", true);
					Destroy (starAnimator3.gameObject, 2f);
					starAnimator3 = null;

					if (starDismissSound != null) {
						starDismissSound.Play ();
					}

					HighlightTimebar (false);
				}
			}

			if (starAnimator2 != null) {
				if (progressBar.Value - highlightingRange <= levelCompletion.estimatedPlayTime - levelCompletion.minPlayTimeForTwoStars) {
					HighlightTimebar (true);
				}

				if (levelCompletion.collectedStars < 2) {
					starAnimator2.SetBool ("Hide", true);
					Destroy (starAnimator2.gameObject, 2f);
					starAnimator2 = null;

					if (starDismissSound != null) {
						starDismissSound.Play ();
					}

					HighlightTimebar (false);
				}
			}

			if (starAnimator != null) {
				// The last star's limit is the bar's end, so the highlight comes in the final
				// highlightingRange seconds.
				if (progressBar.Value - highlightingRange <= 0) {
					HighlightTimebar (true);
				}

				if (levelCompletion.collectedStars < 1) {
					Destroy (starAnimator.gameObject, 2f);
					starAnimator = null;

					if (starDismissSound != null) {
						starDismissSound.Play ();
					}

					HighlightTimebar (false);
				}
			}

		}

		/// <summary>
		/// Acts only when the state changes, so calling this every frame does not restart the
		/// sound.
		/// </summary>
		void HighlightTimebar(bool set){
			if (set == highlighting) {
				return;
			}

			highlighting = set;

			if (set) {
				if (!highlightingSound.isPlaying) {
					highlightingSound.Play ();
				}

				highlightingToggle.Set (true);
			} else {
				highlightingSound.Stop ();
				highlightingToggle.Set (false);
			}
		}

		void ShowHourglass(bool show){
			if (show == hourglassShowing) {
				return;
			}

			hourglassShowing = show;

			if (show) {
				// The hourglass replaces any highlight while a freeze runs.
				HighlightTimebar (false);

				hourglassInstance.SetActive (true);
				pausingToggle.Set (true);
			} else {
				hourglassInstance.SetActive (false);
				pausingToggle.Set (false);

			}
		}

		/// <summary>
		/// The existing star object becomes the one-star marker. The two-star and three-star
		/// markers are cloned from it at 0.5 and 0.75 seconds, and the bar goes live 2.25 seconds
		/// after the start.
		/// </summary>
		IEnumerator CreateStarsAnimation(){
			starInstance.SetActive (true);
			starAnimator = starInstance.GetComponent<Animator> ();
			yield return new WaitForSeconds (0.5f);

			starAnimator2 = CreateStar (levelCompletion.minPlayTimeForTwoStars);
			yield return new WaitForSeconds (0.25f);

			starAnimator3 = CreateStar (levelCompletion.minPlayTimeForThreeStars);
			yield return new WaitForSeconds (1.5f);

			progressBar.changeAnimationSmooth = 0f;
			initialized = true;
			yield return null;
		}

		/// <summary>
		/// Places the clone at the bar width for maxValue minus starTime, the point where that
		/// star's limit is reached; an estimate of 120 with a starTime of 60 gives the width for
		/// 60.
		/// </summary>
		Animator CreateStar(float starTime){
			GameObject instance = Instantiate (starInstance, starsHolder);
			instance.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (progressBar.GetProgressWidth (progressBar.maxValue - starTime), 0f);
			return instance.GetComponent<Animator> () ;
		}

	}
}
