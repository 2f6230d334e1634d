/*
 * Places accessory items onto board tiles, drawing from a list of configured stocks that each have
 * their own generator. Initialize must run before any generating call. It stores the board, hands
 * it to every stock, resets each stock's available count to its quantity, and builds one generator
 * per stock in the same order as itemStock. GenerateNewItems serves the stocks whose clearance
 * range holds the board's current clearance ratio, while GenerateRequestedItems handles only
 * NoFace requests. Both end in GenerateItems, which places items on random attachable tiles or
 * tile pairs until the stock's count runs out or no tile fits.
 */
using System;
using System.Collections.Generic;
using IxroMex.Core;
using Gamelogic.Extensions;
using Gamelogic.Extensions.Algorithms;
using UnityEngine;

namespace IxroMex.Config
{
	[CreateAssetMenu(fileName="AccessoryGeneratingConfig.asset", menuName="Accessory Generating Configuration")]
	public class AccessoryGeneratingConfig : ScriptableObject, IGameItemGenerator
	{
		public ItemStock[] itemStock;

		private Board board;
		/// <summary>
		/// One generator per stock, filled in parallel with itemStock so a stock index also selects
		/// its generator.
		/// </summary>
		private IList<IGenerator<IItemAttachable>> generators;
		
		public void Initialize(Game game)
		{
			board = game.board;
			generators = new List<IGenerator<IItemAttachable>>();
			foreach (ItemStock stock in itemStock)
			{
				stock.board = board;
				stock.Reset();
				generators.Add(stock.itemCollection.BuildGenerator());
			}

		}
		
		public bool GenerateNewItems()
		{
			bool result = false;
			// Sampled once, so every stock in this pass is checked against the same ratio.
			float boardClearance = board.GetClearanceRatio();
			for (int i = 0; i < itemStock.Length; i++)
			{
				ItemStock stock = itemStock[i];
				// Both bounds are inclusive; a stock outside its range keeps its current available
				// count for a later call.
				if (boardClearance < stock.minBoardClearance || boardClearance > stock.maxBoardClearance)
					continue;

				if (stock.fixedInstances)
				{
					// Fixed-instance stocks are topped up to their quantity: with quantity 3 and 1
					// already on the board, availableCount becomes 2. If the board already holds
					// at least quantity, the count is left unchanged.
					int instanceCount = stock.InstanceCount;
					if (instanceCount < stock.quantity)
					{
						stock.Reset();
						stock.availableCount = stock.quantity - stock.InstanceCount;
					}
				}

				if (GenerateItems(i, null) > 0)
					result = true;
			}

			return result;
		}

		public bool GenerateRequestedItems(IEnumerable<GameItemRequestBase> requests)
		{
			IList<Tile> renewableTiles = board.GetRenewableTiles(false);
			renewableTiles.Shuffle();

			bool result = false;
			foreach(GameItemRequestBase request in requests)
			{
				Debug.Log("Begin " + request);
				if (request is NoFaceItemRequest)
				{
					// Only the first NoFace stock serves the request, because of the break below.
					for (int i = 0; i < itemStock.Length; i++)
					{
						if (itemStock[i].powerType == ItemType.NoFace)
						{
							int num = GenerateItems(i, request);
							if (num > 0)
							{
								// The request's count shrinks by the number of placements made,
								// which for paired stocks is the number of pairs.
								request.itemCount -= num;
								result = true;
							}
							break;
						}
					}
				}
				Debug.Log("End " + request);
			}

			return result;
		}

		#region private
		private int GenerateItems(int stockIndex, GameItemRequestBase request)
		{
			ItemStock stock = itemStock[stockIndex];
			if (request != null)
			{
				// The request adds to whatever the stock still has, so any leftover stock is
				// placed as well.
				stock.availableCount += request.itemCount;
			}

			int num = 0;
			if (stock.generateInPair)
			{
				while (stock.availableCount > 0)
				{
					
					IItemAttachable attachable = Generator.Next(generators[stockIndex]);
					if (request != null)
						request.Apply(attachable);

					Debug.Log("Generated pair of power item: " + attachable);

					IList<TilePair> pairs = board.GetAttachableTilePairs(attachable, false);
					// Stopping here leaves availableCount as it is, so the unplaced remainder
					// carries over to the next call.
					if (pairs.IsEmpty())
						break;
					TilePair pair = pairs.RandomItem();
					pair.first.AddItem(attachable);
					Debug.Log("Added Item " + attachable + " -> " + pair.first.position);

					// The second tile gets a clone, so each tile of the pair holds its own
					// instance.
					attachable = attachable.Clone();
					pair.second.AddItem(attachable);
					Debug.Log("Added Item " + attachable + " -> " + pair.second.position);

					++num;
					itemStock[stockIndex].availableCount -= 1;
				}
			}
			else
			{
				while (stock.availableCount > 0)
				{
					
					IItemAttachable attachable = Generator.Next(generators[stockIndex]);
					if (request != null)
						request.Apply(attachable);

					Debug.Log("Generated power item: " + attachable);

					IList<Tile> tiles = board.GetAttachableTiles(attachable, false);
					if (tiles.IsEmpty())
						break;					
					Tile tile = tiles.RandomItem();
					tile.AddItem(attachable);
					Debug.Log("Added Item " + attachable + " -> " + tile.position);

					++num;
					itemStock[stockIndex].availableCount -= 1;
				}
			}

			return num;
		}
		#endregion
		
		/// <summary>
		/// Per-stock settings plus runtime state; availableCount and board are hidden from the
		/// inspector and set at run time.
		/// </summary>
		[Serializable]
		public sealed class ItemStock
		{
			public ItemType powerType;
			public PowerItemCollection itemCollection;

			public float minBoardClearance;
			public float maxBoardClearance;
			public int quantity;
			public bool fixedInstances;
			public bool generateInPair;
			
			[HideInInspector]
			public int availableCount;
			
			[HideInInspector]
			public Board board;
			
			public void Reset()
			{
				availableCount = quantity;
			}
			
			public bool IsAvailable {
				get { return availableCount > 0; }
			}
			
			public int InstanceCount {
				// Without a board the count is 0, so a fixed-instance stock would be topped up to
				// its full quantity.
				get { return board != null ? itemCollection.CountItemsInBoard(board) : 0; }
			}
		}
	}
}
