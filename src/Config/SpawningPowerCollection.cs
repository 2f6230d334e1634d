/*
 * Creates spawning accessory items that all carry the same spawnCount and applyGroup.
 */
using UnityEngine;
using Gamelogic.Extensions.Algorithms;
using IxroMex.Core;

namespace IxroMex.Config
{
	[CreateAssetMenu(fileName = "SpawningPowerCollection.asset", menuName = "Spawning Power Collection")]
	public class SpawningPowerCollection : PowerItemCollection
	{
		public int spawnCount;

		public override IItemAttachable CreateItem(int number)
		{
			return new SpawningAccessoryItem(new ItemIdentifier(this.name, number), applyGroup, spawnCount);
		}

		public override int CountItemsInBoard(Board board)
		{
			return board.CountItems<SpawningAccessoryItem>();
		}
	}
}
