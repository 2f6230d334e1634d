/*
 * Lists purchasable product combos, each with a default price, a list prefab and item amounts,
 * looked up by product id.
 */
using UnityEngine;
using System;
using IxroMex.Core;

namespace IxroMex.Config
{
	[CreateAssetMenuAttribute(fileName = "ProductSetting.asset", menuName = "Product Combos Setting")]
	public class ProductComboSetting : ScriptableObject {
		[Serializable]
		public struct ProductSetting
		{
			public string productId;
			public float defaultPrice;
			/// <summary>
			/// Not serialized, so the localized price is null after loading until it is set at
			/// runtime.
			/// </summary>
			[NonSerialized()]
			private string localizedPrice;
			public string localizedPriceString {
				get { return localizedPrice;}
				set { localizedPrice = value;}
			}

			public GameObject listItemPrefab;

			public ItemSetting[]  items;
		}
		[Serializable]
		public struct ItemSetting
		{
			public ItemType itemType;
			public int amount;
		}
		public ProductSetting[] products;

		/// <summary>
		/// Nullable to signal a missing id; the result is a copy of the first matching struct, so
		/// changing it leaves the array unchanged.
		/// </summary>
		public ProductSetting? this[string productId] {
			get {
				foreach (ProductSetting product in products) {
					if (product.productId == productId) {
						return product;
					}
				}
				return null;
			}
		}
	}
}
