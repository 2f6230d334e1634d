/*
 * Places power items on pairs of board tiles, drawing from per-type stocks. Initialize binds each
 * stock to the game's board, resets it and builds a generator at the same index. GenerateNewItems
 * first refills fixed-instance stocks. ChooseStock then picks a stock, and one pair is placed, or
 * for fixed-instance stocks as many pairs as stock and space allow. onStockUpdate reports the
 * change. After use, stockReady stays false until Reset or a resetStock stock restores it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Gamelogic.Extensions.Algorithms;
using Gamelogic.Extensions;
using System;
using IxroMex.Core;

namespace IxroMex.Config
{
	[CreateAssetMenuAttribute(fileName = "PowerGeneratingConfig.asset", menuName = "Power Generating Configuration")]
	public class PowerGeneratingConfig : ScriptableObject, IGameItemGenerator {
		[System.Serializable]
		public class StockUpdateEvent : UnityEngine.Events.UnityEvent<ItemStock> { }

		[System.Serializable]
		public sealed class ItemStock
		{
			public ItemType powerType;
			public PowerItemCollection itemCollection;
			public float minBoardClearance;
			public float maxBoardClearance;
			public int quantity;
			public bool resetStock;
			public bool fixedInstances;
			public bool generateIndividual;

			[HideInInspector()]
			public int availableCount;
			[HideInInspector()]
			public bool stockReady;
			[HideInInspector()]
			public float readyIndicator;
			[HideInInspector()]
			public int itemCount;
			[HideInInspector()]
			public Board board;

			public void Reset()
			{
				availableCount = quantity;
				stockReady = true;
				readyIndicator = 0;
			}

			public bool IsAvailable
			{
				get
				{
					return stockReady && availableCount > 0;
				}
			}

			public int InstanceCount
			{
				get
				{
					// Zero until Initialize assigns a board.
					return board != null ? itemCollection.CountItemsInBoard (board) : 0;
				}
			}
		}

		public ItemStock[] itemStock;

		[HideInInspector()]
		public StockUpdateEvent onStockUpdate = new StockUpdateEvent();

		Board board;
		IList<IGenerator<IItemAttachable>> generators;

		public void Initialize(Game game)
		{
			board = game.board;
			generators = new List<IGenerator<IItemAttachable>> ();
			foreach (ItemStock stock in itemStock) {
				stock.board = board;
				stock.Reset ();
				generators.Add (stock.itemCollection.BuildGenerator ());
			}
		}

		public bool GenerateNewItems()
		{
			for (int i = 0; i < itemStock.Length; i++) {
				if (itemStock [i].fixedInstances) {
					int instanceCount = itemStock [i].InstanceCount;
					// A fixed-instance stock with fewer than two instances per unit of quantity is
					// refilled: quantity 3 with 4 instances gives an availableCount of 3 - 4/2 =
					// 1.
					if (instanceCount < itemStock [i].quantity * 2) {
						itemStock [i].Reset ();
						itemStock [i].availableCount = itemStock [i].quantity - itemStock [i].InstanceCount / 2;
					}
				}
			}

			int stockIndex = ChooseStock ();
			// -1 means no stock qualified.
			if (stockIndex < 0 || !itemStock [stockIndex].IsAvailable) {
				return false;
			}

			IItemAttachable item = generators [stockIndex].Next ();
			Debug.Log ("Generated power item: " + item);
			int numPlaced = 0;
			while (true) {
				// Each pass places one pair; a stock that is not fixed-instance stops after the
				// first pair.
				IList<TilePair> tilePairs = board.GetAttachableTilePairs (item, false);
				if (tilePairs.IsEmpty ()) {
					break;
				}
				TilePair pair = tilePairs.RandomItem ();
				// Pairs after the first get clones too, so no two tiles share one item instance.
				pair.first.AddItem (numPlaced == 0 ? item : item.Clone ());
				Debug.Log ("Added Item " + item + " -> " + pair.first.position);
				pair.second.AddItem (item.Clone ());
				Debug.Log ("Added Item " + item + " -> " + pair.second.position);
				numPlaced += 2;
				itemStock [stockIndex].availableCount--;
				if (!itemStock [stockIndex].fixedInstances || itemStock [stockIndex].availableCount <= 0) {
					break;
				}
			}
			// When the board has no attachable pair, nothing is placed: the stock stays ready and
			// no event fires.
			if (numPlaced == 0) {
				return false;
			}
			itemStock [stockIndex].stockReady = false;
			onStockUpdate.Invoke (itemStock [stockIndex]);

			// A stock flagged resetStock makes every stock ready again right after its use,
			// including itself.
			if (itemStock [stockIndex].resetStock) {
				foreach (ItemStock stock in itemStock) {
					stock.stockReady = true;
				}
			}
			return true;
		}

		/// <summary>
		/// Always reports that nothing was generated.
		/// </summary>
		public bool GenerateRequestedItems(IEnumerable<GameItemRequestBase> requests)
		{
			return false;
		}

		/// <summary>
		/// Among available stocks whose clearance range contains the board's clearance ratio, skips
		/// stocks that are not fixed-instance and already on the board. It then picks the one whose
		/// applyGroup has the most items, the first on ties; a stock with zero items can still win.
		/// It also refreshes every readyIndicator.
		/// </summary>
		private int ChooseStock() {
			float boardClearance = board.GetClearanceRatio ();
			int numItemsStock = -1;
			int stockIndex = -1;
			int maxItemCount = 0;
			for (int i = 0; i < itemStock.Length; i++) {
				ItemStock stock = itemStock [i];
				if (!stock.IsAvailable) {
					continue;
				}
				// itemCount is recorded for each available stock, including ones filtered out
				// below, so maxItemCount covers all of them.
				stock.itemCount = board.CountItems (stock.itemCollection.applyGroup);
				if (stock.itemCount > maxItemCount) {
					maxItemCount = stock.itemCount;
				}
				if (boardClearance < stock.minBoardClearance || boardClearance > stock.maxBoardClearance) {
					continue;
				}

				int numInstances = stock.itemCollection.CountItemsInBoard (board);
				Debug.Log (string.Format("Number of {0} items: {1}", stock.powerType, numInstances));
				if (!stock.fixedInstances && numInstances > 0) {
					continue;
				}
				Debug.Log (string.Format("Number of {0} items: {1}", stock.itemCollection.applyGroup, stock.itemCount));
				if (stock.itemCount > numItemsStock) {
					numItemsStock = stock.itemCount;
					stockIndex = i;
				}
			}

			for (int i = 0; i < itemStock.Length; i++) {
				ItemStock stock = itemStock [i];
				// For itemCount 4 of a max of 8, clearance 0.3 and range 0.2–0.6 (average 0.4):
				// 0.9 × 0.5 × 0.75 = 0.3375; the chosen stock is then set to 1.
				float avgClearance = (stock.minBoardClearance + stock.maxBoardClearance) / 2;
				// If no available stock has items on the board, maxItemCount stays 0 and every
				// indicator is 0; unavailable stocks keep the itemCount from an earlier call.
				stock.readyIndicator = maxItemCount > 0 ? 0.9f * stock.itemCount / maxItemCount * boardClearance / avgClearance : 0;
			}

			if (stockIndex >= 0) {
				itemStock [stockIndex].readyIndicator = 1;
			}
			return stockIndex;
		}
	}
}
