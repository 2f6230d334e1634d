/*
 * Holds the dog categories and per-breed shop settings. The indexer finds a setting by comparing
 * normalized breed strings and returns null when none matches.
 */
using System;
using UnityEngine;
using Gamelogic.Extensions;
using IxroMex.Utils;

namespace IxroMex.Config
{
	[CreateAssetMenu(fileName="DogShoppingConfig.asset", menuName="Dog Shopping Config")]
	public class DogShoppingConfig : ScriptableObject
	{
		public DogCategory[] categories;
		public DogSetting[] dogSettings;
		
		public DogSetting this[string breed] {
			get {
				breed = ConvertHelper.NormalizeId(breed);
				foreach (DogSetting setting in dogSettings)
					if (ConvertHelper.NormalizeId(setting.breed) == breed)
						return setting;
				return null;
			}	
		}
		
		public Sprite GetDefaultDogImage(string breed)
		{
			DogSetting setting = this[breed];
			// A breed with no setting yields no sprite rather than an error.
			return setting != null ? setting.sprite : null;
		}
		
#region inner class
		[Serializable]
		public sealed class DogCategory
		{
			public string category;
			public string title;
		}

		[Serializable]
		public sealed class DogSetting
		{
			/// <summary>
			/// Matched against lookups only after normalization on both sides.
			/// </summary>
			public string breed;
			public string category;
			public Sprite sprite;
			public MinMaxFloat height;
			public MinMaxFloat weight;
			public int price;
			public int priceByDiamonds;
			public int unlockLevel;
			public bool available;
		}
#endregion
	}
}
