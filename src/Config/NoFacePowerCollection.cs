/*
 * Creates face-changing accessory items configured by moves per change and number of changes.
 */
using UnityEngine;
using Gamelogic.Extensions.Algorithms;
using IxroMex.Core;

namespace IxroMex.Config
{
	[CreateAssetMenu(fileName = "NoFacePowerCollection.asset", menuName = "NoFace Power Collection")]
	public class NoFacePowerCollection : PowerItemCollection
	{
		public int numMovesPerChange;
		public int numChanges;

		/// <summary>
		/// Both counts are passed to every created item unchanged.
		/// </summary>
		public override IItemAttachable CreateItem(int number)
		{
			return new NoFaceAccessoryItem(new ItemIdentifier(this.name, number), applyGroup, numMovesPerChange, numChanges);
		}

		public override int CountItemsInBoard(Board board)
		{
			return board.CountItems<NoFaceAccessoryItem>();
		}
	}
}
