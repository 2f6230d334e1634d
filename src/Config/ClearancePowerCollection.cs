/*
 * Creates clearance matching items tied to the applyGroup setting and counts them on a board.
 */
using UnityEngine;
using Gamelogic.Extensions.Algorithms;
using IxroMex.Core;

namespace IxroMex.Config
{
	[CreateAssetMenu(fileName = "ClearancePowerCollection.asset", menuName = "Clearance Power Collection")]
	public class ClearancePowerCollection : PowerItemCollection
	{
		public override IItemAttachable CreateItem(int number)
		{
			return new ClearanceMatchingItem(new ItemIdentifier(this.name, number), applyGroup);
		}

		public override int CountItemsInBoard(Board board)
		{
			return board.CountItems<ClearanceMatchingItem>();
		}
	}
}
