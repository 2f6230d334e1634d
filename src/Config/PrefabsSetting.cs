/*
 * Base asset that maps names to prefabs; subclasses look them up through GetPrefab.
 */
using UnityEngine;
using System;

namespace IxroMex.Config {
	[CreateAssetMenuAttribute(fileName = "PrefabsSetting.asset", menuName = "Prefabs Setting")]
	public class PrefabsSetting: ScriptableObject {
		[Serializable]
		public struct Setting
		{
			public string name;
			public GameObject prefab;
		}

		public Setting[] settings;

		protected GameObject GetPrefab(string name)
		{
			// The first name match wins; null when no entry has that name.
			foreach (Setting setting in settings) {
				if (setting.name == name) {
					return setting.prefab;
				}
			}
			return null;
		}
	}
}
