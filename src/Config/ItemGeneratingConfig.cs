/*
 * Fills the board with matchable tile items and answers item requests, handing each batch of
 * filled tiles to an optional collectible generator. ChooseSecondaryCollection and
 * ChooseBonusCollection must run before Initialize, because Initialize builds the shared generator
 * from secondaryCollection, which must not be null, and from bonusCollection. GenerateNewItems
 * fills the board only once per Initialize. GenerateRequestedItems handles only GameItemRequest
 * kinds, drawing from the shared generator filtered to each request's item group.
 */
using System;
using System.Collections.Generic;
using IxroMex.Core;
using IxroMex.Utils;
using Gamelogic.Extensions;
using Gamelogic.Extensions.Algorithms;
using UnityEngine;

namespace IxroMex.Config
{
	[CreateAssetMenu(fileName = "ItemGeneratingConfig.asset", menuName = "Item Generating Configuration")]
	public class ItemGeneratingConfig : ScriptableObject, IGameItemGenerator
	{
		public TileItemCollection mainCollection;
		public StageCollection[] secondaryCollectionSettings;
		public BonusCollection[] bonusCollectionSettings;
		public TileItemCollection defaultBonusCollection;

		public GeneratingType generatingType;
		public FrequencySetting frequencySetting;
		public int[] generatingSequence;

		[HideInInspector]
		public CollectibleGeneratingConfig collectibleGenerator;

		[HideInInspector]	
		public TileItemCollection secondaryCollection;
		
		[HideInInspector]
		public TileItemCollection bonusCollection;
		
		private Game game;
		/// <summary>
		/// Set by Initialize and cleared by the first GenerateNewItems, which makes the initial
		/// fill a one-time step.
		/// </summary>
		private bool newGame;
		private IGenerator<IItemAttachable> itemGenerator;

		public void ChooseSecondaryCollection(Stage stage)
		{
			// Falls back to the first entry when no stage matches, so at least one entry is
			// required.
			secondaryCollection = secondaryCollectionSettings[0].collection;
			foreach (StageCollection setting in secondaryCollectionSettings)
			{
				if (setting.stage == stage)
				{
					secondaryCollection = setting.collection;
					break;
				}
			}

			// Points the collectible collections at the item collections just chosen.
			if (collectibleGenerator != null)
			{
				if (collectibleGenerator.mainCollectibles != null)
					collectibleGenerator.mainCollectibles.targetCollection = mainCollection;
				if (collectibleGenerator.secondaryCollectibles != null)
					collectibleGenerator.secondaryCollectibles.targetCollection = secondaryCollection;
			}
		}
		
		public void ChooseBonusCollection(MissionDifficulty difficulty)
		{
			// Used when no difficulty matches; if it is null, the generator is built from two
			// sources only.
			bonusCollection = defaultBonusCollection;
			foreach(BonusCollection setting in bonusCollectionSettings)
			{
				if (setting.difficulty == difficulty)
				{
					bonusCollection = setting.collection;
					break;
				}
			}
		}

		public void Initialize(Game game)
		{
			this.game = game;
			this.newGame = true;

			this.itemGenerator = BuildMatchingItemGenerator();
			if (collectibleGenerator != null)
			{
				collectibleGenerator.Initialize(game);
			}
		}

		public bool GenerateNewItems()
		{
			if (!newGame)
				return false;

			this.newGame = false;
			IList<Tile> tiles;
			// Fixed mode keeps the unshuffled tile order, so the fixed generating sequence maps
			// onto the board the same way each time.
			if (this.generatingType == GeneratingType.Fixed)
			{
				tiles = game.board.GetRenewableTiles(true);
			}
			else
			{
				tiles = game.board.GetRenewableTiles(false);
				tiles.Shuffle();
			}

			foreach (Tile tile in tiles)
			{
				IItemAttachable item = Generator.Next(itemGenerator);
				// A rejected item is discarded and the next one is drawn, so rejections still
				// advance the generator.
				while (!tile.AddItem(item))
					item = Generator.Next(itemGenerator);
			}

			if (collectibleGenerator != null)
			{
				collectibleGenerator.GenerateCollectibles(tiles);
			}

			return true;
		}

		public bool GenerateRequestedItems(IEnumerable<GameItemRequestBase> requests)
		{
			bool result = false;
			IList<Tile> renewTiles = new List<Tile>();
			foreach (GameItemRequestBase requestBase in requests)
			{
				if (!(requestBase is GameItemRequest))
					continue;

				GameItemRequest request = requestBase as GameItemRequest;
				Debug.Log("Begin " + request);

				// Keeps only items of the request's group, giving up after 100 draws with the
				// TimeoutException caught below.
				IGenerator<IItemAttachable> generator = 
					itemGenerator.Where(x => 
				                    request.itemGroup.Match(x.GetItemGroup()),
				                  	maxAttempts:100);

				if (request is TilePairItemRequest)
				{
					Debug.Log("TilePairItemRequest: " + request.itemCount);
					TilePairItemRequest pairRequest = request as TilePairItemRequest;
					TilePair pair =pairRequest.pair;
					
					// A count of 2 fills both tiles with newly drawn items, and each successful
					// placement lowers the count. Otherwise only the request's own item is placed,
					// on the first tile.
					if (pairRequest.itemCount == 2)
					{
						try
						{
							IItemAttachable item = Generator.Next(generator);
							if (pair.first.AddItem(item))
							{
								result = true;
								pairRequest.itemCount--;
								renewTiles.Add(pair.first);
							}
							item = Generator.Next(generator);
							if (pair.second.AddItem(item))
							{
								result = true;
								pairRequest.itemCount--;
								renewTiles.Add(pair.second);
							}
						}catch(TimeoutException e) {
							Debug.LogWarning("Genearting item timeout " + e.Message);
						}
					}
					else if (pair.first.AddItem(pairRequest.item))
					{
						result = true;
						pairRequest.itemCount--;
						renewTiles.Add(pair.first);
					}
					
				}
				else
				{
					Debug.Log(request.GetType().ToString() + ": " + request.itemCount);
					IList<Tile> tiles = game.board.GetRenewableTiles(false);
					tiles.Shuffle();
					int i = 0;
					// i advances only on a successful placement, so a rejected item is retried on
					// the same tile with a new draw.
					while(request.itemCount > 0 && i < tiles.Count)
					{
						try
						{
							IItemAttachable attachable = Generator.Next(generator);
							Tile tile = tiles[i];
							if (tile.AddItem(attachable))
							{
								result = true;
								i++;
								request.itemCount--;
								renewTiles.Add(tile);
							}
						}catch(TimeoutException e) {
							Debug.LogWarning("Genearting item timeout " + e.Message);
							break;
						}
					}
				}

				Debug.Log("End " + request);
			}

			// Collectibles go onto the tiles this call filled.
			if (collectibleGenerator != null)
			{
				collectibleGenerator.GenerateCollectibles(renewTiles);
			}

			return result;
		}
		
		private IGenerator<IItemAttachable> BuildMatchingItemGenerator()
		{
			// List positions are 0 for main, 1 for secondary and 2 for bonus when present.
			var generatorList = new List<IGenerator<IItemAttachable>>(3);
			generatorList.Add(mainCollection.BuildGenerator());
			generatorList.Add(secondaryCollection.BuildGenerator());
			if (bonusCollection != null)
				generatorList.Add(bonusCollection.BuildGenerator());

			// In fixed mode the sequence values index generatorList directly. The other modes emit
			// each chosen item twice in a row, such as A, A, B, B, so items arrive in pairs.
			if (generatingType == GeneratingType.Fixed)
			{
				return Generator.Choose(generatorList, Generator.Repeat(generatingSequence));
			}
			else if (generatingType == GeneratingType.UniformRandom)
			{
				return Generator.RepeatEach<IItemAttachable>(Generator.ChooseUniformRandom(generatorList), 2);
			}
			else 
			{
				return Generator.RepeatEach<IItemAttachable>(
					Generator.Choose(generatorList, Generator.FrequencyRandomInt(frequencySetting.GetFrequencies())), 
					2);
			}
		}
		
		[Serializable]
		public sealed class StageCollection
		{
			public Stage stage;
			public TileItemCollection collection;
		}
		
		[Serializable]
		public sealed class BonusCollection
		{
			public MissionDifficulty difficulty;
			public TileItemCollection collection;
		}
	}
}
