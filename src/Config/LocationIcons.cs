/*
 * Looks up sprites by Stage, using each enum member's name as the setting name.
 */
using UnityEngine;

namespace IxroMex.Config {
	[CreateAssetMenuAttribute(fileName = "LocationIcons.asset", menuName = "Sprites Setting - Location Icons")]
	public class LocationIcons : SpritesSetting {
		/// <summary>
		/// On editor Reset, replaces settings with one entry named after each Stage member.
		/// </summary>
		private void Reset() {
			string[] itemNames = System.Enum.GetNames (typeof(Stage));
			settings = new Setting[itemNames.Length];
			for (int i = 0; i < itemNames.Length; i++) {
				settings [i].name = itemNames [i];
			}
		}

		public Sprite[] this[Stage stage] {
			get {
				return GetSprites (stage.ToString ());
			}
		}
	}
}
