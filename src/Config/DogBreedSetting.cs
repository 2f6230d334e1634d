/*
 * Maps each dog breed to its prefabs and placement settings, and instantiates a world or UI dog
 * under a parent.
 */
using UnityEngine;
using IxroMex.Core;
using Gamelogic.Extensions.Algorithms;

namespace IxroMex.Config
{
	[CreateAssetMenu(fileName = "DogBreedSetting.asset", menuName = "Dog Breed Setting")]
	public class DogBreedSetting : ScriptableObject
	{
		[System.Serializable]
		public class DogBreedPrefab
		{
			public DogBreed breed;
			public GameObject prefab;
			public GameObject uiPrefab;
			public Vector3 offset;
			public Vector3 scale;

			public AudioClip barkSoundClip;
			public float runSpeedRatio = 1;
			public float walkSpeedRatio = 1;
		}

		public DogBreedPrefab[] prefabs;

		/// <summary>
		/// Returns the first entry for the breed, or null when none exists; both Create methods
		/// need an entry for the breed.
		/// </summary>
		public DogBreedPrefab GetPrefabSetting(DogBreed breed)
		{
			foreach(var p in prefabs)
			{
				if (p.breed == breed)
					return p;
			}
			return null;
		}


		public GameObject CreateDog(DogBreed breed, Transform parent)
		{
			var prefab = GetPrefabSetting(breed);
			var newDog = GameObject.Instantiate(prefab.prefab, parent);
			newDog.transform.localPosition = prefab.offset;
			newDog.transform.localScale = prefab.scale;
			return newDog;
		}

		/// <summary>
		/// SetParent with false keeps the local values, and the offset and scale are then applied
		/// as local values.
		/// </summary>
		public GameObject CreateDogUI(DogBreed breed, Transform parent)
		{
			var prefab = GetPrefabSetting(breed);
			var newDog = GameObject.Instantiate(prefab.uiPrefab);
			newDog.transform.SetParent(parent, false);
			newDog.transform.localPosition = prefab.offset;
			newDog.transform.localScale = prefab.scale;
			return newDog;
		}
	}
}
