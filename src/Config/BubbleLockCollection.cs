/*
 * Creates bubble lock items, drawing each item's lock and no-lock durations at random from their
 * ranges.
 */
using UnityEngine;
using Gamelogic.Extensions;
using IxroMex.Core;

namespace IxroMex.Config
{
	[CreateAssetMenu(fileName = "BubbleLockCollection.asset", menuName = "Bubble Lock Collection")]
	public class BubbleLockCollection : PowerItemCollection
	{
		public MinMaxFloat lockTime;
		public MinMaxFloat nolockTime;
		/// <summary>
		/// Passed through unchanged to every created item.
		/// </summary>
		public int minAttachableTiles;

		public override IItemAttachable CreateItem(int number)
		{
			return new BubbleLockAccessoryItem(new ItemIdentifier(this.name, number), applyGroup, GLRandom.Range(lockTime), GLRandom.Range(nolockTime), minAttachableTiles);
		}

		public override int CountItemsInBoard(Board board)
		{
			return board.CountItems<BubbleLockAccessoryItem>();
		}
	}
}
