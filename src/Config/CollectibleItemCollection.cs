/*
 * Creates collectible items that match tiles whose collection name starts with the target
 * collection's name.
 */
using UnityEngine;
using IxroMex.Core;

namespace IxroMex.Config
{
	[CreateAssetMenu(fileName = "CollectibleItemCollection.asset", menuName = "Collectible Item Collection")]
	public class CollectibleItemCollection : TileItemCollection
	{
		[HideInInspector]
		public TileItemCollection targetCollection;
		private MatchingSetting idMatching;

		/// <summary>
		/// Must run before CreateItem, since idMatching stays null until it is set here.
		/// </summary>
		public void ChooseTargetItem()
		{
			idMatching = new MatchingSetting(MatchingSetting.Type.StartsWith, targetCollection.name);
		}

		public override IItemAttachable CreateItem(int number)
		{
			return new CollectibleAccessoryItem(new ItemIdentifier(this.name, number), idMatching);
		}

		public override int CountItemsInBoard(Board board)
		{
			return board.CountItems<CollectibleAccessoryItem>();
		}
	
	}
}
