/*
 * Persists the player's identity and linked social network under the "PlayerProfile" save key.
 * SetProfileIdentity marks the data dirty, while SetNetwork only assigns fields, so network
 * changes are written by the next save that follows some dirty mark.
 */
using System;
using IxroMex.Utils;
using UnityEngine;

namespace IxroMex.BackEnd
{
	[Serializable]
	public sealed class PlayerProfile : PersistentData
	{
		[Serializable]
		public enum SocialNetwork
		{
			Anonymous,
			Facebook,
			Google,
			Twitter,
			GameCenter,
			Universal
		}

		[SerializeField]
		private string profileId;

		[SerializeField]
		private string displayName;

		[SerializeField]
		private SocialNetwork connectedNetwork;

		[SerializeField]
		private string externalId;

		[SerializeField]
		private string pictureUrl;

		public string ProfileId
		{
			get
			{
				return profileId;
			}
		}

		public string DisplayName
		{
			get
			{
				return displayName;
			}
		}

		public string PictureUrl
		{
			get
			{
				return pictureUrl;
			}
		}

		public SocialNetwork ConnectedNetwork
		{
			get
			{
				return connectedNetwork;
			}
		}

		/// <summary>
		/// Does not call SetDirty; the new values persist only once another change marks the
		/// profile dirty.
		/// </summary>
		public void SetNetwork(SocialNetwork network, string externalId)
		{
			this.connectedNetwork = network;
			this.externalId = externalId;
		}

		public void SetProfileIdentity(string profileId, string displayName, string pictureUrl)
		{
			this.profileId = profileId;
			this.displayName = displayName;
			this.pictureUrl = pictureUrl;
			SetDirty();
		}

		/// <summary>
		/// True only for Facebook or Twitter with a non-empty externalId; Google, GameCenter,
		/// Universal and Anonymous always give false.
		/// </summary>
		public bool IsSocialConnected
		{
			get
			{
				return (connectedNetwork == SocialNetwork.Facebook || connectedNetwork == SocialNetwork.Twitter) && !string.IsNullOrEmpty(externalId);
			}
		}

		protected override void DoSave()
		{
			SaveLoad.EncSave("PlayerProfile", this);
		}

		protected override void DoLoad()
		{
			SaveLoad.EncLoad("PlayerProfile", this);
		}

		public static void Delete()
		{
			SaveLoad.EncDelete("PlayerProfile");
		}
	}
}
