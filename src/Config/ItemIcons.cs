/*
 * Looks up sprites by ItemType, using each enum member's name as the setting name.
 */
using UnityEngine;
using IxroMex.Core;

namespace IxroMex.Config {
	[CreateAssetMenuAttribute(fileName = "ItemIcons.asset", menuName = "Sprites Setting - Item Icons")]
	public class ItemIcons : SpritesSetting {
		/// <summary>
		/// On editor Reset, replaces settings with one entry named after each ItemType member.
		/// </summary>
		private void Reset() {
			string[] itemNames = System.Enum.GetNames (typeof(ItemType));
			settings = new Setting[itemNames.Length];
			for (int i = 0; i < itemNames.Length; i++) {
				settings [i].name = itemNames [i];
			}
		}

		public Sprite[] this[ItemType item] {
			get {
				return GetSprites (item.ToString ());
			}
		}
	}
}
