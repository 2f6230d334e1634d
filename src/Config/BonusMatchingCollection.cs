/*
 * Creates bonus matching items whose bonus type and item count are drawn by weight from
 * bonusSettings.
 */
using UnityEngine;
using IxroMex.Utils;
using IxroMex.Core;
using Gamelogic.Extensions;
using Gamelogic.Extensions.Algorithms;

namespace IxroMex.Config
{
	[CreateAssetMenu(fileName = "BonusMatchingCollection.asset", menuName = "Bonus Matching Collection")]
	public class BonusMatchingCollection : TileItemCollection
	{
		[Header("Weighted Bonus Generator Setting")]
		public BonusSetting[] bonusSettings;

		public override IItemAttachable CreateItem(int number)
		{
			var bonus = GetBonusGenerator().Next();
			return new BonusMatchingItem(new ItemIdentifier(this.name, number), bonus.itemType, bonus.numItems);
		}

		public override int CountItemsInBoard(Board board)
		{
			return board.CountItems<BonusMatchingItem>();
		}

		private IGenerator<BonusSetting> bonusGenerator;
		/// <summary>
		/// Built once on first use from the bonusSettings weights in array order; later edits to
		/// bonusSettings are not seen by the cached generator.
		/// </summary>
		private IGenerator<BonusSetting> GetBonusGenerator()
		{
			if(bonusGenerator == null)
			{
				var freqSamples = new float[bonusSettings.Length];
				for(var i=0; i<bonusSettings.Length; i++)
				{
					freqSamples[i] = bonusSettings[i].weight;
				}
				bonusGenerator = Generator.Choose(bonusSettings, Generator.FrequencyRandomInt(freqSamples));
			}

			return bonusGenerator;
		}

		[System.Serializable]
		public sealed class BonusSetting
		{
			public ItemType itemType;
			public int numItems;
			public float weight;
		}
	}
}
