/*
 * Persists purchased in-app products under the "PlayerPurchase" save key. AddPurchase copies a
 * product setting into a stored IapProduct, and ConsumePurchase removes it by id. The same product
 * id may be stored more than once, and lookups act on the first match.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using IxroMex.Utils;
using IxroMex.Config;

namespace IxroMex.BackEnd
{
	[Serializable]
	public sealed class PlayerPurchase : PersistentData
	{
		[SerializeField]
		private List<IapProduct> purchasedProducts = new List<IapProduct>();

		protected override void DoLoad()
		{
			SaveLoad.EncLoad("PlayerPurchase", this);
		}

		protected override void DoSave()
		{
			SaveLoad.EncSave("PlayerPurchase", this);
		}

		public static void Delete()
		{
			SaveLoad.EncDelete("PlayerPurchase");
		}

		public int Count
		{
			get
			{
				return purchasedProducts.Count;
			}
		}

		/// <summary>
		/// Each item's type and amount is copied into a new ItemSetting, so the stored purchase
		/// does not share item objects with the setting.
		/// </summary>
		public void AddPurchase(ProductComboSetting.ProductSetting setting)
		{
			var product = new IapProduct();
			product.id = setting.productId;
			product.items = new IapProduct.ItemSetting[setting.items.Length];

			for(var i=0; i<setting.items.Length; i++)
			{
				product.items[i] = new IapProduct.ItemSetting();
				product.items[i].itemType = setting.items[i].itemType;
				product.items[i].amount = setting.items[i].amount;
			}

			purchasedProducts.Add(product);
			SetDirty();
			Save();
		}

		public bool HasPurchase(string productId)
		{
			foreach(var p in purchasedProducts)
			{
				if(p.id == productId)
				{
					return true;
				}
			}
			return false;
		}

		public IapProduct.ItemSetting[] GetPurchase(string productId)
		{
			foreach (var p in purchasedProducts)
			{
				if(p.id == productId)
				{
					return p.items;
				}
			}
			return null;
		}

		/// <summary>
		/// Removes only the first product with a matching id and then saves; no match changes
		/// nothing.
		/// </summary>
		public void ConsumePurchase(string productId)
		{
			for (int i = 0; i < purchasedProducts.Count; i++)
			{
				if (purchasedProducts[i].id == productId)
				{
					purchasedProducts.RemoveAt(i);
					SetDirty();
					Save();
					return;
				}
			}
		}
	}
}
