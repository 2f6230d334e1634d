/*
 * Queues rewards and shows them one popup at a time, in the order they were added. Items go
 * through rewardOpener and achievements through achievementRewardOpener. Closing either popup
 * calls ShowNextPendingReward, which takes the next request until the queue is empty, then saves
 * player data and fires onPendingRewardsShown. Scene loads pull pending rewards from the
 * gamification service into the same queue.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

using Gamelogic.Extensions;

using IxroMex.BackEnd;
using IxroMex.Core;
using IxroMex.UI;

namespace IxroMex.Graphics
{
	public class RewardManager : MonoBehaviour
	{
		/// <summary>
		/// One queued reward; pending and fromGiftbox are passed unchanged to
		/// RewardPopup.ShowReward and are not used for achievement rewards.
		/// </summary>
		[System.Serializable]
		public sealed class RewardRequest
		{
			public Reward reward;
			public bool pending;
			public int fromGiftbox;
		}

		public PopupOpener rewardOpener;
		public PopupOpener achievementRewardOpener;

		public List<RewardRequest> pendingRewards = new List<RewardRequest>();
		public UnityEngine.Events.UnityEvent onPendingRewardsShown = new UnityEngine.Events.UnityEvent();

		/// <summary>
		/// Tries to show the reward at once; if a reward popup is already open, the request waits
		/// in the queue.
		/// </summary>
		public static void AddReward(ItemType itemType, int itemQuantity, bool pending, int fromGiftBox)
		{
			RewardManager rewardManager = GameManager.instance.rewardManager;

			RewardRequest rewardRequest = new RewardRequest();
			rewardRequest.reward.rewardType = Reward.RewardType.Items;
			rewardRequest.reward.itemType = itemType;
			rewardRequest.reward.amount = itemQuantity;
			rewardRequest.pending = pending;
			rewardRequest.fromGiftbox = fromGiftBox;

			rewardManager.pendingRewards.Add(rewardRequest);
			rewardManager.ShowNextPendingReward();
		}

		public static void AddRewards(ICollection<Reward> rewards, bool pending, int fromGiftBox, bool delayShowing = false)
		{
			RewardManager rewardManager = GameManager.instance.rewardManager;

			foreach (var reward in rewards)
			{
				RewardRequest rewardRequest = new RewardRequest();
				rewardRequest.reward = reward;
				rewardRequest.pending = pending;
				rewardRequest.fromGiftbox = fromGiftBox;
				rewardManager.pendingRewards.Add(rewardRequest);
			}

			// With delayShowing the requests only wait in the queue; a later ShowNextPendingReward
			// call shows them.
			if (!delayShowing)
			{
				rewardManager.ShowNextPendingReward();
			}
		}

		public bool RewardShowing { get { return rewardOpener.HasInstance || achievementRewardOpener.HasInstance; } }

		#region MonoBehavior functions

		// Use this for initialization
		void Start()
		{
			SceneManager.sceneLoaded += OnSceneLoaded;
			rewardOpener.onPopupClosed.AddListener(ShowNextPendingReward);
			achievementRewardOpener.onPopupClosed.AddListener(ShowNextPendingReward);
		}

		void OnSceneLoaded(Scene scene, LoadSceneMode mode)
		{
			// Outside HomeScene, rewards from gamification are queued with pending false and then
			// shown. With an empty queue, listeners are told at once, without the save that
			// ShowNextPendingReward does.
			if (scene.name != "HomeScene")
			{
				PlayerGamification gamification = GameManager.instance.baasManager.gamification;
				List<Reward> pendingRewards = gamification.GetPendingRewards();
				if (pendingRewards.Count > 0)
				{
					RewardManager.AddRewards(pendingRewards, false, 0, true);
				}

				if (this.pendingRewards.Count == 0)
				{
					onPendingRewardsShown.Invoke();
				}
				else
				{
					ShowNextPendingReward();
				}
			}
		}

		#endregion

		public void ShowNextPendingReward()
		{
			// Only one reward popup is open at a time; the close listeners added in Start resume
			// the queue.
			if (rewardOpener.HasInstance || achievementRewardOpener.HasInstance)
			{
				Debug.Log("RewardManager: ShowNextPendingReward: Reward Showing");
				return;
			}

			if (pendingRewards.Count == 0)
			{
				Debug.Log("RewardManager: ShowNextPendingReward: No more rewards");

				GameManager.instance.playerManager.playerData.Save();
				onPendingRewardsShown.Invoke();
				return;
			}

			RewardRequest request = pendingRewards[0];
			// Removed before showing, so each request is shown at most once.
			pendingRewards.RemoveAt(0);
			Debug.Log("RewardManager: ShowNextPendingReward " + request.reward.rewardType);

			PlayerGamification gamification = GameManager.instance.baasManager.gamification;

			if (request.reward.rewardType == Reward.RewardType.Achievement)
			{
				// Gamification data is saved whatever the result; the result decides between
				// opening the popup and moving on.
				bool firstTime = gamification.AddAchievedAchievement(request.reward.achievementName);
				gamification.Save();

				// A repeated achievement shows nothing and the queue goes on to the next reward.
				if (firstTime)
				{
					Achievement achievement = gamification.GetAchievement(request.reward.achievementName);
					var rewardPopup = achievementRewardOpener.OpenPopup<AchievementRewardPopup>();
					rewardPopup.ShowReward(achievement);
				}
				else
				{
					ShowNextPendingReward();
				}
			}
			else
			{
				RewardPopup rewardPopup = rewardOpener.OpenPopup<RewardPopup>();
				rewardPopup.ShowReward(request.reward, request.pending, request.fromGiftbox);
			}
		}
	}
}
