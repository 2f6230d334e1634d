/*
 * Holds the player's profile, state and collectibles, and applies every change that reaches them.
 * Those changes come from server responses in UpdatePlayerData and UpdatePlayerProfile, mission
 * results in UpdateScore, pickups during play through OnCollectibleCollect, and inventory moves.
 * Load must run before the other members, because each of them reads playerProfile, playerData or
 * playerCollectibles, and Load creates those objects. Changes are saved on the object that owns
 * them and announced through the Unity events below so listeners can refresh. Level-up rewards are
 * queued in RewardManager, and a level-up sets the RatingReminder pref that PopupManager reads on
 * the next scene load.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using Gamelogic.Extensions;
using LitJson;

using IxroMex.BackEnd;
using IxroMex.Core;
using IxroMex.Config;
using IxroMex.Utils;

namespace IxroMex.Graphics
{
	public class PlayerManager : MonoBehaviour, ICollectibleListener
	{
		public ExpLevelConfig expLevelConfig;
		
		public PlayerProfile playerProfile;
		public PlayerState playerData;
		public PlayerCollectibles playerCollectibles;

		private Texture2D profilePicture;

		/// <summary>
		/// Experience bounds of the player's current level as given by expLevelConfig; UpdateScore
		/// compares ExpPoints against the same kind of range.
		/// </summary>
		public MinMaxInt CurrentLevelExpRange { get { return expLevelConfig.GetLevelExpRange(playerData.ExpLevel); } }

		public class PlayerInventoryEvent : UnityEngine.Events.UnityEvent<PlayerItem, int> { }
		/// <summary>
		/// Fired with the item and the signed change, e.g. -3 after three of it are consumed.
		/// </summary>
		public PlayerInventoryEvent onInventoryUpdated = new PlayerInventoryEvent();

		public class PlayerRankingEvent : UnityEngine.Events.UnityEvent<int> { }
		public PlayerRankingEvent onRankingUpdated = new PlayerRankingEvent();

		public class PlayerLevelEvent : UnityEngine.Events.UnityEvent<int> { }
		public PlayerLevelEvent onPlayerLevelUp = new PlayerLevelEvent();

		public UnityEngine.Events.UnityEvent onProfileUpdate = new UnityEngine.Events.UnityEvent();

		private void Start()
		{
			GameManager.instance.eventManager.onGameStart.AddListener(OnGameStart);
		}

		/// <summary>
		/// Runs on each game start and subscribes to that game's bonusCollections, so pickups in
		/// that game reach OnCollectibleCollect.
		/// </summary>
		private void OnGameStart(object sender, System.EventArgs args)
		{
			Debug.Log("OnGameStart@PlayerInventoryUI");
			Game game = Singleton<GamePlayManager>.Instance.game;
			game.bonusCollections.AddListener(this);
		}
		
		public void OnCollectibleCollect(Collectibles collectibles)
		{
			// The collectible's name is parsed as an ItemType; a name with no matching member
			// gives None, and the pickup is ignored.
			ItemType itemType = EnumHelper.TryParse<ItemType>(typeof(ItemType), collectibles.Name, ItemType.None);
			if (itemType != ItemType.None)
			{
				Debug.Log("PlayerManager@OnCollectibleCollect: " + itemType);
				UpdateInventory(itemType, collectibles.Quantity);
			}
		}

		/// <summary>
		/// Replaces all three objects with fresh instances before loading them, so references to
		/// the old objects held elsewhere no longer point at the fields' data.
		/// </summary>
		public void Load()
		{
			this.playerProfile = new PlayerProfile ();
			this.playerData = new PlayerState ();
			this.playerCollectibles = new PlayerCollectibles ();

			this.playerProfile.Load ();
			this.playerData.Load ();
			this.playerCollectibles.Load ();
		}

		/// <summary>
		/// Calls the static Delete on each type; the instances held in the fields are not touched
		/// here.
		/// </summary>
		public void Reset()
		{
			PlayerProfile.Delete ();
			PlayerState.Delete ();
			PlayerCollectibles.Delete ();
		}

		public void SetNetwork(PlayerProfile.SocialNetwork network, string externalId)
		{
			this.playerProfile.SetNetwork(network, externalId);
		}

		/// <summary>
		/// All four sections are checked before anything is written. A response missing statistics,
		/// currency, BasicCoin or Diamond logs an error and leaves the profile and state unchanged,
		/// with no event fired.
		/// </summary>
		public void UpdatePlayerData(JsonData data)
		{
			JsonData statistics = data.ValueAsJson("statistics");
			if (statistics == null)
			{
				Debug.LogError("Missing statistics in response");
				return;
			}

			JsonData currency = data.ValueAsJson("currency");
			if (currency == null)
			{
				Debug.LogError("Mission currency in response");
				return;
			}

			JsonData coin = currency.ValueAsJson("BasicCoin");
			if (coin == null)
			{
				Debug.LogError("Mission currency.BasicCoin in response");
				return;
			}

			JsonData diamond = currency.ValueAsJson("Diamond");
			if (diamond == null)
			{
				Debug.LogError("Mission currency.Diamond in response");
				return;
			}

			playerProfile.SetProfileIdentity(
				data["profileId"].ValueAsString(string.Empty), 
				data["playerName"].ValueAsString(string.Empty), 
				data["pictureUrl"].ValueAsString(string.Empty));

			// Missing numeric fields fall back to 0 instead of aborting the update.
			playerData.ExpLevel = data["experienceLevel"].ValueAsInt(0);
			playerData.ExpPoints = data["experiencePoints"].ValueAsInt(0);

			PlayerStats statsData = new PlayerStats();
			statsData.stars = statistics["stars"].ValueAsInt(0);
			statsData.playedTime = statistics["playedTime"].ValueAsFloat(0f);
			statsData.completeMissions = statistics["completeMissions"].ValueAsInt(0);
			statsData.oneStarMissions = statistics["oneStarMissions"].ValueAsInt(0);
			statsData.twoStarsMissions = statistics["twoStarsMissions"].ValueAsInt(0);
			statsData.threeStarsMissions = statistics["threeStarsMissions"].ValueAsInt(0);
			statsData.collectedCandy = statistics["collectedCandy"].ValueAsInt(0);
			statsData.collectedBadges = statistics["collectedBadges"].ValueAsInt(0);
			statsData.usedHints = statistics["usedHints"].ValueAsInt(0);
			statsData.usedShuffles = statistics["usedShuffles"].ValueAsInt(0);
			statsData.usedTenSeconds = statistics["usedTenSeconds"].ValueAsInt(0);
			playerData.Statistics = statsData;

			playerData.GetInventory(ItemType.Coin).SetBalance(coin["balance"].ValueAsInt(0));
			playerData.GetInventory(ItemType.Diamond).SetBalance(diamond["balance"].ValueAsInt(0));

			// Hint, shuffle and ten-second balances come from the statistics object, while coins
			// and diamonds come from currency.
			playerData.GetInventory(ItemType.Hint).SetBalance(statistics["hints"].ValueAsInt(0));
			playerData.GetInventory(ItemType.Shuffle).SetBalance(statistics["shuffles"].ValueAsInt(0));
			playerData.GetInventory(ItemType.TenSeconds).SetBalance(statistics["tenseconds"].ValueAsInt(0));

			playerProfile.SetDirty();
			playerProfile.Save();

			playerData.SetDirty();
			playerData.ResetSynch();
			playerData.Save();

			// Fired only after both the profile and the state have been saved.
			onProfileUpdate.Invoke();
		}

		public void UpdatePlayerProfile(JsonData data)
		{
			playerProfile.SetProfileIdentity(
				data["profileId"].ValueAsString(string.Empty), 
				data["playerName"].ValueAsString(string.Empty), 
				data["pictureUrl"].ValueAsString(string.Empty));

			playerProfile.SetDirty();
			playerProfile.Save();

			onProfileUpdate.Invoke();
		}

		/// <summary>
		/// Applies a finished mission: it updates stats, awards coins, adds experience, and then
		/// levels up as many times as the new total needs.
		/// </summary>
		public void UpdateScore(MissionScore score)
		{
			playerData.UpdateStats(score.stats);

			PlayerItem coin = playerData.GetInventory(ItemType.Coin);
			coin.Award(score.TotalScore.coins);
			onInventoryUpdated.Invoke(coin, score.TotalScore.coins);

			playerData.IncreaseExp(score.TotalScore.expPoints);
			onRankingUpdated.Invoke(score.TotalScore.expPoints);

			List<Reward> rewards = new List<Reward>();

			bool levelUp = false;
			MinMaxInt levelExpRange = expLevelConfig.GetLevelExpRange(playerData.ExpLevel);
			// Can pass several levels at once. Example: the current range max is 500 and ExpPoints
			// is 1200. Rewards for the current level are added, LevelUp runs and the range is
			// re-read for the new level. If that max is 900 the loop runs again, and it stops once
			// ExpPoints is at or below the max of the level reached.
			while (playerData.ExpPoints > levelExpRange.max)
			{
				rewards.AddRange(expLevelConfig.LevelUpRewards(playerData.ExpLevel));

				playerData.LevelUp();
				levelUp = true;

				levelExpRange = expLevelConfig.GetLevelExpRange(playerData.ExpLevel);
			}
			// Saved once, after all level-ups.
			playerData.Save();

			if (levelUp)
			{
				// Read and cleared by PopupManager.OnSceneLoaded to decide whether to offer the
				// rating box.
				PlayerPrefs.SetInt("RatingReminder", 1);
				onPlayerLevelUp.Invoke(playerData.ExpLevel);
			}

			if (rewards.Count > 0)
			{
				Debug.Log("PlayerManager: Level Up Rewards " + rewards.Count);
				// Queued with delayShowing true, so no popup opens here; they appear when
				// ShowNextPendingReward next runs, for example on a scene load or when a reward
				// popup closes.
				RewardManager.AddRewards(rewards, true, 0, true);
			}
		}

		/// <summary>
		/// Moves the chosen amounts out of one inventory and into the other. The subtracting loop
		/// runs after SwitchMainInventory and the adding loop after SwitchPlayingInventory, so each
		/// loop acts on the inventory selected just before it. Listeners see the negative change
		/// first and then the positive one.
		/// </summary>
		public void SwitchPlayingInventory(ICollection<PlayerItem> chosenItems)
		{
			playerData.SwitchMainInventory();
			foreach(PlayerItem itemInfo in chosenItems)
			{
				UpdateInventory(itemInfo.itemType, -itemInfo.balance);
			}

			playerData.SwitchPlayingInventory();
			foreach(PlayerItem itemInfo in chosenItems)
			{
				UpdateInventory(itemInfo.itemType, itemInfo.balance);
			}

			playerData.Save();
		}

		/// <summary>
		/// Positive amounts are awarded, and negative ones are consumed by their absolute value;
		/// the event gets the signed amount. Zero returns early, firing nothing and leaving the
		/// dirty flag alone.
		/// </summary>
		public void UpdateInventory(ItemType itemType, int amount)
		{
			PlayerItem selectedItem = playerData.GetInventory(itemType);

			if (amount > 0)
			{
				selectedItem.Award(amount);
				onInventoryUpdated.Invoke(selectedItem, amount);
			}
			else if (amount < 0)
			{
				selectedItem.Consume(-amount);
				onInventoryUpdated.Invoke(selectedItem, amount);
			}
			else
			{
				return;
			}

			playerData.SetDirty();
		}

		/// <summary>
		/// Keeps one cached texture, keyed by the profile's current PictureUrl; any other url
		/// returns null.
		/// </summary>
		public Texture2D GetProfilePicture(string url)
		{
			if (url == playerProfile.PictureUrl)
			{
				return profilePicture;
			}

			return null;
		}

		public void CacheProfilePicture(string url, Texture2D texture)
		{
			// A texture for a url other than the profile's current one is dropped.
			if (playerProfile.PictureUrl == url)
			{
				profilePicture = texture;
			}
		}
	}
}
