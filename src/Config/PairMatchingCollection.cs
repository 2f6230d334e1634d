/*
 * Creates pair matching items named after this collection and counts them on a board.
 */
using UnityEngine;
using Gamelogic.Extensions.Algorithms;
using IxroMex.Core;

namespace IxroMex.Config
{
	[CreateAssetMenu(fileName = "PairMatchingCollection.asset", menuName = "Pair Matching Collection")]
	public class PairMatchingCollection : TileItemCollection
	{
		public override IItemAttachable CreateItem(int number)
		{
			return new PairMatchingItem(new ItemIdentifier(this.name, number));
		}

		public override int CountItemsInBoard(Board board)
		{
			return board.CountItems<PairMatchingItem>();
		}
	}
}
