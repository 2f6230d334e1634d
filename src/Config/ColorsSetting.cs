/*
 * Maps palette entry names to colors through a string indexer, falling back to defaultColor when
 * no entry matches.
 */
using UnityEngine;
using System;

namespace IxroMex.Config
{
	[CreateAssetMenuAttribute(fileName = "ColorsSetting.asset", menuName = "Colors Setting")]
	public class ColorsSetting : ScriptableObject {
		[Serializable]
		public struct Setting
		{
			public string name;
			public Color color;
		}
		public Setting[] pallete;
		public Color defaultColor;

		public Color this[string name] {
			get {
				// The first matching entry wins, so later duplicates are never returned.
				foreach (Setting setting in pallete) {
					if (setting.name == name) {
						return setting.color;
					}
				}
				return defaultColor;
			}
		}
	}
}
