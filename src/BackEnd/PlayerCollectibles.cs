/*
 * Keeps the ids of dog cards the player has collected, saved encrypted under the
 * "PlayerCollectibles" key.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using IxroMex.Utils;

namespace IxroMex.BackEnd
{
	[Serializable]
	public sealed class PlayerCollectibles : PersistentData
	{
		[SerializeField]private List<string> collectedDogCards = new List<string>();

		protected override void DoSave()
		{
			SaveLoad.EncSave("PlayerCollectibles", this);
		}

		protected override void DoLoad()
		{
			SaveLoad.EncLoad("PlayerCollectibles", this);
		}

		public static void Delete()
		{
			SaveLoad.EncDelete("PlayerCollectibles");
		}
		
		public void UnlockDogCard(string id)
		{
			// Duplicates are ignored; only a new card marks the data dirty, and it is written at
			// once instead of waiting for a later save.
			if (!collectedDogCards.Contains(id))
			{
				collectedDogCards.Add(id);
				SetDirty();
				Save();
            }
		}

		public bool IsCardUnlocked(string id)
		{
			return collectedDogCards.Contains(id);
		}
	}
}
