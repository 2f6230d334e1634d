/*
 * Supplies a game with its board, item generators and missions, and listens for collected
 * collectibles. Initialize links the collectible generator into the item generator and picks the
 * secondary and bonus collections. It also writes quantity overrides into the referenced power and
 * accessory stocks. Reset then resets star timing and every mission and registers this object as a
 * collectible listener. Lookups by collection name search every configured collection. Completion
 * is judged by the missions or, when there are none, by an empty board.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using IxroMex.BackEnd;
using System;
using IxroMex.Core;

namespace IxroMex.Config
{
	[CreateAssetMenuAttribute(fileName = "Level.asset", menuName = "Level Configuration")]
	public class LevelConfig : ScriptableObject, IBoardGenerator, ICollectibleListener, IGameMission {

		[System.Serializable]
		public sealed class PowerStockQuanityOverride
		{
			public ItemType powerType;
			public int quantity;
		}

		[System.Serializable]
		public sealed class IntroSetting
		{
			public bool enabled;
			public DogDialog dialog;
		}

		public BoardConfig boardConfig;
		public ItemGeneratingConfig itemGeneratorConfig;
		public PowerGeneratingConfig powerGeneratorConfig;
		public CollectibleGeneratingConfig collectibleGeneratorConfig;
		public AccessoryGeneratingConfig accessoryGeneratorConfig;
		public LevelCompletion levelCompletion;
		public CollectiblesMission[] missions;
		public PowerStockQuanityOverride[] powerStockQuantityOverride;
		public PowerStockQuanityOverride[] inventoryStockLimit;

		public IntroSetting introSetting;

		/// <summary>
		/// Builds new stock entries with the overrides applied, leaving the generator's own stock
		/// unchanged; returns null when there is no power generator.
		/// </summary>
		public PowerStockQuanityOverride[] PowerStock {
			get {
				if (powerGeneratorConfig == null) {
					return null;
				}
				PowerStockQuanityOverride[] result = new PowerStockQuanityOverride[powerGeneratorConfig.itemStock.Length];
				for (int i = 0; i < powerGeneratorConfig.itemStock.Length; i++) {
					result [i] = new PowerStockQuanityOverride ();
					result [i].powerType = powerGeneratorConfig.itemStock [i].powerType;
					result [i].quantity = powerGeneratorConfig.itemStock [i].quantity;
					// Every matching override is applied in turn, so with duplicate overrides the
					// last one wins.
					foreach (PowerStockQuanityOverride powerQuantityOverride in powerStockQuantityOverride) {
						if (powerQuantityOverride.powerType == result [i].powerType) {
							result [i].quantity = powerQuantityOverride.quantity;
						}
					}
				}
				return result;
			}
		}

		/// <summary>
		/// Writes into the referenced generator objects rather than copies, so anything else
		/// holding those objects sees the changed quantities.
		/// </summary>
		public void Initialize(Stage stage, MissionDifficulty difficulty) {
			itemGeneratorConfig.collectibleGenerator = collectibleGeneratorConfig;
			itemGeneratorConfig.ChooseSecondaryCollection (stage);
			itemGeneratorConfig.ChooseBonusCollection (difficulty);
			foreach (PowerStockQuanityOverride powerQuantityOverride in powerStockQuantityOverride) {
				if (powerGeneratorConfig != null) {
					foreach (PowerGeneratingConfig.ItemStock powerStock in powerGeneratorConfig.itemStock) {
						// Only the first stock of a matching type is overridden, while PowerStock
						// applies an override to every entry of that type.
						if (powerStock.powerType == powerQuantityOverride.powerType) {
							powerStock.quantity = powerQuantityOverride.quantity;
							break;
						}
					}
				}
				if (accessoryGeneratorConfig != null) {
					foreach (AccessoryGeneratingConfig.ItemStock accessoryStock in accessoryGeneratorConfig.itemStock) {
						if (accessoryStock.powerType == powerQuantityOverride.powerType) {
							accessoryStock.quantity = powerQuantityOverride.quantity;
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Resets star timing from this config and resets each mission, then subscribes to the
		/// game's pair collections as a collectible listener.
		/// </summary>
		public void Reset(Game game) {
			levelCompletion.Reset (this);
			foreach (CollectiblesMission mission in missions) {
				mission.Reset ();
			}
			game.pairCollections.AddListener (this);
		}

		public Board GenerateBoard ()
		{
			return boardConfig.GenerateBoard ();
		}

		/// <summary>
		/// The main item generator always comes first, followed by the power and accessory
		/// generators when they are assigned.
		/// </summary>
		public IGameItemGenerator[] GetItemGenerators() {
			List<IGameItemGenerator> result = new List<IGameItemGenerator> ();
			result.Add (itemGeneratorConfig);
			if (powerGeneratorConfig != null) {
				result.Add (powerGeneratorConfig);
			}
			if (accessoryGeneratorConfig != null) {
				result.Add (accessoryGeneratorConfig);
			}
			return result.ToArray ();
		}

		/// <summary>
		/// Returns the first collection whose name matches, in AllCollections order, or null when
		/// none does; the two lookups below search the same way.
		/// </summary>
		public GameObject GetItemPrefab(string collectionName) {
			foreach (TileItemCollection collection in AllCollections ()) {
				if (collection.name == collectionName) {
					return collection.itemPrefab;
				}
			}
			return null;
		}

		public int? GetItemSpriterFolder(string collectionName) {
			foreach (TileItemCollection collection in AllCollections ()) {
				if (collection.name == collectionName) {
					return collection.spriterFolderId;
				}
			}
			return null;
		}

		public Sprite[] GetItemSpriterCollection(string collectionName) {
			foreach (TileItemCollection collection in AllCollections ()) {
				if (collection.name == collectionName) {
					return collection.spriteCollection;
				}
			}
			return null;
		}

		/// <summary>
		/// Adds the collected quantity to every mission whose name pattern matches, so overlapping
		/// missions each count it.
		/// </summary>
		public void OnCollectibleCollect(Collectibles collectibles){
			Debug.Log ("OnCollectibleCollect: " + collectibles);
			foreach (CollectiblesMission mission in missions) {
				if (mission.collectibles.collectiblesNames.Match(collectibles.Name)) {
					mission.currentQuantity += collectibles.Quantity;
				}
			}
		}

		/// <summary>
		/// With missions, all of them must be complete; with none, the level is complete once no
		/// IItemAttachable item is left on the board.
		/// </summary>
		public bool MissionCompleted(Game game) {
			if (missions.Length > 0) {
				foreach (CollectiblesMission mission in missions) {
					if (!mission.MissionCompleted (game)) {
						return false;
					}
				}
				return true;
			} else {
				return game.board.CountItems<IItemAttachable> () == 0;
			}
		}

		/// <summary>
		/// The game is over once the timer has dropped the rating to zero stars.
		/// </summary>
		public bool IsGameOver(Game game) {
			return levelCompletion.collectedStars < 1;
		}

		/// <summary>
		/// The list order sets lookup priority: main, secondary, bonus, power stocks, accessory
		/// stocks, then collectibles; null entries are removed.
		/// </summary>
		IEnumerable<TileItemCollection> AllCollections() {
			List<TileItemCollection> all = new List<TileItemCollection> ();
			all.Add (itemGeneratorConfig.mainCollection);
			all.Add (itemGeneratorConfig.secondaryCollection);
			all.Add (itemGeneratorConfig.bonusCollection);
			if (powerGeneratorConfig != null) {
				foreach (PowerGeneratingConfig.ItemStock stock in powerGeneratorConfig.itemStock) {
					all.Add (stock.itemCollection);
				}
			}
			if (accessoryGeneratorConfig != null) {
				foreach (AccessoryGeneratingConfig.ItemStock stock in accessoryGeneratorConfig.itemStock) {
					all.Add (stock.itemCollection);
				}
			}
			// Initialize assigns this from collectibleGeneratorConfig; while it is null,
			// collectible collections are not searched.
			if (itemGeneratorConfig.collectibleGenerator != null) {
				all.Add (itemGeneratorConfig.collectibleGenerator.mainCollectibles);
				all.Add (itemGeneratorConfig.collectibleGenerator.secondaryCollectibles);
			}
			all.RemoveAll (x => x == null);
			return all;
		}
	}
}
