/*
 * Persists experience, level, stats and inventory under the "PlayerState" save key and tracks
 * whether the state has been synced. Every change goes through the hiding SetDirty, which clears
 * synched, and ResetSynch sets it back and zeroes the pending stats. A temporary playing inventory
 * can replace the main one for item lookups.
 */
using System;
using System.Collections.Generic;
using IxroMex.Core;
using IxroMex.Utils;
using LitJson;
using UnityEngine;

namespace IxroMex.BackEnd
{
	[Serializable]
	public sealed class PlayerState : PersistentData
	{
		[SerializeField]
		private int experiencePoints;

		[SerializeField]
		private int experienceLevel = 1;

		[SerializeField]
		private PlayerStats totalStats = new PlayerStats();

		/// <summary>
		/// Gets the same increments as totalStats but is zeroed by ResetSynch, so it holds only
		/// changes made since the last sync.
		/// </summary>
		[SerializeField]
		private PlayerStats unsynchStats = new PlayerStats();

		[SerializeField]
		private List<PlayerItem> inventory = new List<PlayerItem>();

		/// <summary>
		/// Has no SerializeField, so Unity does not save it; while non-null, GetInventory reads and
		/// adds items here instead of in inventory.
		/// </summary>
		private List<PlayerItem> playingInventory;
		private List<PlayerItem> ActiveInventory
		{
			get
			{
				return playingInventory != null ? playingInventory : inventory;
			}
		}

		[SerializeField]
		private bool synched = false;

		/// <summary>
		/// Only items in the main inventory have their award and consume counts reset, not those in
		/// the playing inventory.
		/// </summary>
		public void ResetSynch()
		{
			synched = true;
			unsynchStats.Reset();
			foreach(var item in inventory)
			{
				item.ResetAwardConsume();
			}
		}

		/// <summary>
		/// Declared with new, so the synched flag is cleared only when the call is made through a
		/// PlayerState reference, not through a PersistentData one.
		/// </summary>
		public new void SetDirty()
		{
			base.SetDirty();
			synched = false;
		}

		protected override void DoSave()
		{
			SaveLoad.EncSave("PlayerState", this);
		}

		protected override void DoLoad()
		{
			SaveLoad.EncLoad("PlayerState", this);
		}

		public static void Delete()
		{
			SaveLoad.EncDelete("PlayerState");
		}

		public bool IsSynched
		{
			get
			{
				return synched;
			}
		}

		public PlayerStats Statistics
		{
			get
			{
				return totalStats;
			}
			set
			{
				totalStats = value;
				SetDirty();
			}
		}

		public PlayerStats UnsynchStats
		{
			get
			{
				return unsynchStats;
			}
		}

		public int ExpLevel
		{
			get
			{
				return experienceLevel;
			}
			set
			{
				experienceLevel = value;
				SetDirty();
			}
		}

		public int ExpPoints
		{
			get
			{
				return experiencePoints;
			}
			set
			{
				experiencePoints = value;
				SetDirty();
			}
		}
		
		public void IncreaseExp(int expPoints)
		{
			experiencePoints += expPoints;
			SetDirty();
		}

		public void LevelUp()
		{
			experienceLevel++;
			SetDirty();
		}

		public void UpdateStats(PlayerStats stats)
		{
			unsynchStats.Increment(stats);
			totalStats.Increment(stats);
			SetDirty();
		}

		/// <summary>
		/// Returns the existing item of that type or creates, adds and returns a new one; creating
		/// one does not mark the state dirty.
		/// </summary>
		public PlayerItem GetInventory(ItemType name)
		{
			foreach (var item in ActiveInventory)
			{
				if (item.itemType == name)
				{
					return item;
				}
			}

			var playerItem = new PlayerItem(name);
			ActiveInventory.Add(playerItem);
			return playerItem;
		}

		/// <summary>
		/// Each call starts a fresh empty list, so main inventory items are not visible while it is
		/// active.
		/// </summary>
		public void SwitchPlayingInventory()
		{
			playingInventory = new List<PlayerItem>();
		}

		/// <summary>
		/// Clears and drops the playing inventory; the main inventory is left as it was.
		/// </summary>
		public void SwitchMainInventory()
		{
			// switch back to main inventory
			if(playingInventory != null)
				playingInventory.Clear();
			playingInventory = null;
		}
    }
}
