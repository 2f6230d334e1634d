/*
 * Holds the player's dogs and which one is active, saved encrypted under "PlayerCompanions".
 * activeDogIndex is the source of truth; UpdateActive copies it into each dog's isActive flag, and
 * it runs when Dogs is read or the active dog changes. SyncDogs swaps in a server list and clamps
 * the index, marking the data dirty without saving.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using IxroMex.Utils;

namespace IxroMex.BackEnd
{
	[Serializable]
	public sealed class PlayerCompanions : PersistentData
	{
		[SerializeField]private int activeDogIndex = 0;
		[SerializeField]private List<DogData> dogs = new List<DogData>();

		protected override void DoLoad()
		{
			SaveLoad.EncLoad("PlayerCompanions", this);
		}

		protected override void DoSave()
		{
			SaveLoad.EncSave("PlayerCompanions", this);
		}

		public static void Delete()
		{
			SaveLoad.EncDelete("PlayerCompanions");
		}

		public DogData ActiveDog
		{
			get
			{
				// A negative index is read as 0; SyncDogs keeps the index below dogs.Count.
				return dogs.Count > 0 ? dogs[activeDogIndex >= 0 ? activeDogIndex : 0] : null;
			}
		}

		public DogData FirstDog
		{
			get
			{
				foreach(DogData dog in dogs)
				{
					// Matches the fixed id "first-dog"; null when no dog has it.
					if (dog.id == "first-dog") 
					{
						return dog;
					}
				}
				return null;
			}
		}

		public IEnumerable<DogData> Dogs
		{
			get
			{
				// The live list is returned after every isActive flag is refreshed to match
				// activeDogIndex.
				UpdateActive();
				return dogs;
			}
		}

		public string[] DogBreeds
		{
			get
			{
				string[] result = new string[dogs.Count];
				for (int i = 0; i < dogs.Count; i++) 
				{
					result[i] = dogs[i].breed.ToString();
				}
				return result;
			}
		}

		public bool HasCompanion
		{
			get
			{
				return dogs.Count > 0;
			}
		}
			
		public void SyncDogs(List<DogData> serverDogs) 
		{
			// Keeps the caller's list itself, not a copy. The active index is clamped to the new list.
			dogs = serverDogs;
			// e.g. index 3 with a new list of 2 dogs becomes 1; an empty list gives -1, which
			// ActiveDog and UpdateActive read as 0.
			activeDogIndex = Mathf.Min(activeDogIndex, dogs.Count - 1);
			SetDirty();
		}
		
		public void AddDog(DogData dog)
		{
			// Duplicates are found with List.Contains, so the check follows DogData's own
			// equality.
			if (!dogs.Contains(dog))
			{
				dogs.Add(dog);
				SetDirty();
            } 
			else 
			{
				Debug.LogWarning("Dog already exist: " + dog);
			}
		}

		public void AddDogAsActive(DogData dog) 
		{
			AddDog (dog);
			// A dog already present is not added again, but IndexOf finds the existing entry, so
			// it still becomes active.
			activeDogIndex = dogs.IndexOf(dog);
			UpdateActive();
			SetDirty();
		}

		public bool SwitchDog(DogData dogData)
		{
			int index = dogs.IndexOf (dogData);
			if (index >= 0) 
			{
				// Choosing the dog that is already active returns false and saves nothing.
				if (index != activeDogIndex) 
				{
					activeDogIndex = index;
					UpdateActive ();
					SetDirty ();
					Save ();
					return true;
				}
			} 
			else 
			{
				Debug.LogWarning("Dog not found " + dogData);
			}
			return false;
		}

		private void UpdateActive()
		{
			if (activeDogIndex < 0)
			{
				activeDogIndex = 0;
			}

			for (int i = 0; i < dogs.Count; i++) 
			{
				dogs[i].isActive = i == activeDogIndex;
			}
		}
	}
}
