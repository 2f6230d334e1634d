/*
 * Caches the player's friend list plus two staging lists: friends waiting to be added and ids
 * waiting to be removed. Staged entries change the main list only through ApprovePendingFriends or
 * ApproveRemovingFriends; the Clear methods drop them instead. Those four methods and LoadFromJson
 * save at once, while the two staging adders only mark the data dirty. Data is saved encrypted
 * under "PlayerFriends".
 */
using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using IxroMex.Utils;

namespace IxroMex.BackEnd
{
	[Serializable]
	public sealed class PlayerFriends : PersistentData
	{
		[SerializeField]private List<PlayerFriend> friends = new List<PlayerFriend>();
		[SerializeField]private List<PlayerFriend> pendingFriends = new List<PlayerFriend>();
		[SerializeField]private List<string> removingFriends = new List<string>();

		protected override void DoLoad()
		{
			SaveLoad.EncLoad("PlayerFriends", this);
		}

		protected override void DoSave()
		{
			SaveLoad.EncSave("PlayerFriends", this);
		}

		public static void Delete()
		{
			SaveLoad.EncDelete("PlayerFriends");
		}

		public int Count
		{
			get
			{
				return friends.Count;
			}
		}

		public int PendingCount
		{
			get
			{
				return pendingFriends.Count; 
			}
		}

		public int RemovingCount
		{
			get
			{
				return removingFriends.Count; 
			}
		}

		public ICollection<PlayerFriend> Friends
		{
			get
			{
				// Read-only view over the live list, so later changes show through it.
				return friends.AsReadOnly();
			}
		}

		public ICollection<string> PendingFriendIds
		{
			get
			{
				// Builds a new id list on each call; changing it does not touch pendingFriends.
				return pendingFriends.ConvertAll(friend => friend.id);
			}
		}

		public ICollection<string> RemovingFriendIds
		{
			get
			{
				return removingFriends.AsReadOnly();
			}
		}

		public PlayerFriend GetFriend(string playerId)
		{
			foreach (PlayerFriend friend in friends)
			{
				if (friend.id == playerId)
				{
					return friend;
				}
			}
			return null;
		}

		/// <summary>
		/// Replaces the whole friend list and leaves both staging lists alone. data is expected to
		/// be a JSON array of objects with playerId, name, pictureUrl and summaryFriendData
		/// entries.
		/// </summary>
		public void LoadFromJson(JsonData data)
		{
			friends.Clear();

			System.Collections.IList friendList = data as System.Collections.IList;
			foreach (object friendItem in friendList)
			{
				JsonData friendJson = friendItem as JsonData;
				PlayerFriend friend = new PlayerFriend();
				friend.id = friendJson["playerId"].ValueAsString(string.Empty);
				friend.name = friendJson["name"].ValueAsString(string.Empty);
				friend.pictureUrl = friendJson["pictureUrl"].ValueAsString(string.Empty);
				friend.summary = PlayerSummary.ParseJson(friendJson, "summaryFriendData");
				friends.Add(friend);
			}
			SetDirty();
			Save();
		}

		public void AddPendingFriend(PlayerFriend player)
		{
			// No duplicate check; approval adds whatever is staged.
			pendingFriends.Add(player);
			SetDirty();
		}

		public void PendingRemoveFriend(string playerId)
		{
			removingFriends.Add(playerId);
			SetDirty();
		}

		public void ApprovePendingFriends()
		{
			friends.AddRange(pendingFriends);
			pendingFriends.Clear();
			SetDirty();
			Save();
		}

		public void ClearPendingFriends()
		{
			pendingFriends.Clear();
			SetDirty();
			Save();
		}

		public void ApproveRemovingFriends()
		{
			// Removes every friend whose id is staged; staged ids with no matching friend are
			// simply dropped by the Clear that follows.
			friends.RemoveAll(friend => removingFriends.Contains(friend.id));
			removingFriends.Clear();
			SetDirty();
			Save();
		}

		public void ClearRemovingFriends()
		{
			removingFriends.Clear();
			SetDirty();
			Save();
		}
	}
}
