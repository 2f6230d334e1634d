/*
 * Keeps the player's messages in an encrypted save under the "PlayerMessages" key. Every message
 * is held in messages, and the player's own ones are also added to playerMessages as the same
 * object. LoadFromJson replaces both lists from a server response, reading the player's own
 * entries first and then friends' entries grouped per friend. Each change marks the data dirty and
 * saves at once.
 */
using System;
using System.Collections.Generic;
using IxroMex.Graphics;
using IxroMex.Utils;
using LitJson;
using UnityEngine;

namespace IxroMex.BackEnd
{
	[Serializable]
	public sealed class PlayerMessages : PersistentData
	{
		/// <summary>
		/// Holds every message, both own and friends'; Messages, Count and GetMessage read only
		/// this list.
		/// </summary>
		[SerializeField]
		private List<PlayerMessage> messages = new List<PlayerMessage>();

		/// <summary>
		/// Holds the player's own messages as a subset of messages; Remove with self true takes a
		/// message out of both lists.
		/// </summary>
		[SerializeField]
		private List<PlayerMessage> playerMessages = new List<PlayerMessage>();

		protected override void DoLoad()
		{
			SaveLoad.EncLoad("PlayerMessages", this);
		}

		protected override void DoSave()
		{
			SaveLoad.EncSave("PlayerMessages", this);
		}

		public static void Delete()
		{
			SaveLoad.EncDelete("PlayerMessages");
		}

		public ICollection<PlayerMessage> Messages
		{
			get
			{
				return messages.AsReadOnly();
			}
		}

		public int Count
		{
			get
			{
				return messages.Count;
			}
		}

		/// <summary>
		/// Scans in list order and returns the first non-deleted message with a matching entityId,
		/// or null; deleted messages stay in the list but are skipped.
		/// </summary>
		public PlayerMessage GetMessage(string entityId)
		{
			foreach(var message in messages)
			{
				if (message.entityId == entityId && !message.deleted)
				{
					return message;
				}
			}

			return null;
		}

		public void AddMessage(PlayerMessage message, bool self)
		{
			if (self)
			{
				playerMessages.Add(message);
			}

			messages.Add(message);
			SetDirty();
			Save();
		}

		public void Remove(PlayerMessage message, bool self)
		{
			messages.Remove(message);
			if (self)
			{
				playerMessages.Remove(message);
			}
			SetDirty();
			Save();
		}

		/// <summary>
		/// Both lists are cleared first so the response fully replaces local state rather than
		/// merging into it.
		/// </summary>
		public void LoadFromJson(JsonData response)
		{
			messages.Clear();
			playerMessages.Clear();

			ReadPlayerMessages(response["yourMessages"]);
			ReadFriendMessages(response["friendMessages"]);
			SetDirty();
			Save();
		}

		/// <summary>
		/// Each entry is parsed on its own; a parse failure is logged and that entry skipped. A
		/// null recipient marks the message as the player's own.
		/// </summary>
		private void ReadPlayerMessages(JsonData data)
		{
			var msgCol = data as System.Collections.IList;
			foreach (var msgData in msgCol)
			{
				var messageJson = msgData as JsonData;
				try
				{
					var message = PlayerMessage.ParseJson(messageJson);
					message.recipient = null;
					messages.Add(message);
					playerMessages.Add(message);
				}
				catch (Exception e)
				{
					Debug.Log(e.Message + " while parsing message for data: " + data.ToString());
				}
			}
		}


		/// <summary>
		/// Groups whose userId is not in the friend list are skipped, as are entities whose data
		/// has a "sender" value; the rest get the friend as recipient and go only into messages.
		/// </summary>
		private void ReadFriendMessages(JsonData data)
		{
			// Reads GameManager singletons, so the player profile and friend list must be set up
			// before a load.
			var profileId = GameManager.instance.playerManager.playerProfile.ProfileId;
			var playerFriends = GameManager.instance.socialManager.playerFriends;

			var msgCol = data as System.Collections.IList;
			foreach (var fmsgData in msgCol)
			{
				var friendJson = fmsgData as JsonData;
				var friendId = friendJson["userId"].ValueAsString(string.Empty);
				var friend = playerFriends.GetFriend(friendId);

				if (friend == null)
				{
					Debug.Log("No friend found for id" + friendId);
					continue;
				}

				var entityList = friendJson["entities"] as System.Collections.IList;

				foreach (var msgData in entityList)
				{
					var entityJson = msgData as JsonData;
					var entityData = entityJson["data"];

					var sender = entityData.ValueAsJson("sender"); 
					if (sender != null)
					{
						continue;
					}

					try
					{
						var message = PlayerMessage.ParseJson(entityJson);
						message.recipient = friend;
						messages.Add(message);
					}
					catch (Exception e)
					{
						Debug.Log(e.Message + " while parsing message for data: " + data.ToString());
					}
				}
			}
		}
	}
}
