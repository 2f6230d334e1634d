/*
 * Places collectible items on pairs of freshly renewed tiles. Initialize chooses the target items
 * and builds generators for the main and secondary collections, in that order, skipping any
 * collection that is null; a WeightedInt value then indexes this list. GenerateCollectibles first
 * pairs matchable tiles. It then takes the item list of the first setting that covers the
 * renewed-tile count and rolls each item's weight as its chance to appear. With fixed targets a
 * repeating index sequence picks the pair; otherwise the first shuffled pair whose two tiles both
 * accept the item is used and then removed.
 */
using System;
using System.Collections.Generic;
using Gamelogic.Extensions;
using Gamelogic.Extensions.Algorithms;
using IxroMex.Core;
using IxroMex.Utils;
using UnityEngine;

namespace IxroMex.Config
{
	[CreateAssetMenu(fileName="CollectibleGeneratingConfig.asset", menuName="Collectible Generating Configuration")]
	public class CollectibleGeneratingConfig : ScriptableObject
	{
		public CollectibleItemCollection mainCollectibles;
		public CollectibleItemCollection secondaryCollectibles;
		public RandomGeneratorSetting[] randomSettings;

		public bool fixedTargets;
		public int[] targetSequences;

		private List<IGenerator<IItemAttachable>> generators;
		/// <summary>
		/// Set only when fixedTargets is on.
		/// </summary>
		private IGenerator<int> targetChooser;

		public void Initialize(Game game)
		{
			// If mainCollectibles is null, the secondary generator ends up at index 0.
			this.generators = new List<IGenerator<IItemAttachable>>(2);
			if (mainCollectibles != null)
			{
				mainCollectibles.ChooseTargetItem();
				generators.Add(mainCollectibles.BuildGenerator());
			}
			if (secondaryCollectibles != null)
			{
				secondaryCollectibles.ChooseTargetItem();
				generators.Add(secondaryCollectibles.BuildGenerator());
			}
			if (fixedTargets)
			{
				targetChooser = Generator.Repeat(targetSequences);
			}
		}

		public void GenerateCollectibles(IList<Tile> renewTiles)
		{
			int numRenewTiles = renewTiles.Count;
			if (numRenewTiles <= 0)
				return;

			IList<TilePair> tilePairs = GetTilePairs(renewTiles);
			if (!fixedTargets)
				tilePairs.Shuffle();

			WeightedInt[] choosenItems = ChooseGeneratingItems(numRenewTiles);
			foreach (WeightedInt weightedItem in choosenItems)
			{
				// The item's weight is treated as its chance to be generated at all.
				if (!GLRandom.Bool(weightedItem.weight))
					continue;

				IItemAttachable attachableItem = Generator.Next(generators[weightedItem.value]);

				if (fixedTargets)
				{
					// The sequence value indexes the unshuffled pair list, and the pair is not
					// removed, so the same pair can be chosen again.
					TilePair nextTilePair = tilePairs[Generator.Next(targetChooser)];
					if (attachableItem.Attachable(nextTilePair.first) &&
					    attachableItem.Attachable(nextTilePair.second))
					{
						nextTilePair.first.AddItem(attachableItem);
						Debug.Log("Added Item " + attachableItem + " -> " + nextTilePair.first);

						// The same instance is added to both tiles of the pair.
						nextTilePair.second.AddItem(attachableItem);
						Debug.Log("Added Item " + attachableItem + " -> " + nextTilePair.second);
					}
					else
					{
						Debug.LogWarning("Fixed Target chooser: Unable to attach collectible item " + 
					                 attachableItem + " to tiles " + nextTilePair.first.position);
					}

				}
				else
				{
					TilePair nextTilePair = null;
					foreach (TilePair tilePair in tilePairs)
					{
						if (attachableItem.Attachable(tilePair.first) &&
						    attachableItem.Attachable(tilePair.second))
						{
							nextTilePair = tilePair;
							break;
						}
					}

					if (nextTilePair != null)
					{
						nextTilePair.first.AddItem(attachableItem);
						Debug.Log("Added Item " + attachableItem + " -> " + nextTilePair.first.position);

						nextTilePair.second.AddItem(attachableItem);
						Debug.Log("Added Item " + attachableItem + " -> " + nextTilePair.second.position);

						// Removing the used pair keeps each pair to one item per call.
						tilePairs.Remove(nextTilePair);
					}
					else
					{
						Debug.LogWarning("Unable to find tile pair to attach " + attachableItem);
					}
				}
			}

		}

		#region private
		private WeightedInt[] ChooseGeneratingItems(int numRenewTiles)
		{
			// The first setting whose maxRenewTiles covers the count wins, so the order matters:
			// with limits 4 then 10, 6 tiles picks the second. When none match, the empty result
			// places nothing.
			foreach(RandomGeneratorSetting setting in randomSettings)
				if (numRenewTiles <= setting.maxRenewTiles)
					return setting.generatedItems;

			return new WeightedInt[0];
		}

		/// <summary>
		/// Pairs tiles greedily in list order: each tile joins the first later-unused tile it can
		/// match, and no tile appears in two pairs. Tiles without a partner are left out.
		/// </summary>
		private IList<TilePair> GetTilePairs(IList<Tile> tiles)
		{
			List<TilePair> result = new List<TilePair>();
			List<Tile> exceptTiles = new List<Tile>();

			foreach(Tile tile in tiles)
			{
				if (exceptTiles.Contains(tile))
					continue;
				
				foreach(Tile otherTile in tiles)
				{
					if (exceptTiles.Contains(otherTile))
						continue;

					if (tile != otherTile && tile.MatchableWith(otherTile, false))
					{
						TilePair pair = new TilePair();
						pair.first = tile;
						pair.second = otherTile;
						result.Add(pair);
						exceptTiles.Add(tile);
						exceptTiles.Add(otherTile);
						break;
					}
				}
			}

			return result;
		}
		#endregion
		
		#region inner class
		[Serializable]
		public sealed class RandomGeneratorSetting {
			public int maxRenewTiles;
			public WeightedInt[] generatedItems;
		}
		#endregion
	}
}
