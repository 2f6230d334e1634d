/*
 * Picks bonus settings at random, in proportion to each setting's weight. Both getters build their
 * generator on the first call and then cache it, so later edits to bonusSettings are not seen.
 * GetGenerator yields the settings themselves, while GetIndexGenerator yields their positions in
 * bonusSettings from a separate random source. With weights 1 and 3, the second setting comes up
 * about three times as often.
 */
using System;
using IxroMex.Core;
using Gamelogic.Extensions;
using Gamelogic.Extensions.Algorithms;
using UnityEngine;

namespace IxroMex.Config
{
	[CreateAssetMenu(fileName="BonusGenerator.asset", menuName="Bonus Generator")]
	public class BonusGenerator : ScriptableObject
	{
		[Header("Weighted Bonus Generator Setting")]
		public BonusSetting[] bonusSettings;
		
		private IGenerator<BonusSetting> bonusGenerator;
		private IGenerator<int> bonusIndexGenerator;

		public IGenerator<BonusSetting> GetGenerator()
		{
			if (bonusGenerator == null)
			{
				float[] weight = new float[bonusSettings.Length];
				for(int i = 0; i < bonusSettings.Length; i++)
					weight[i] = bonusSettings[i].weight;

				bonusGenerator = Generator.Choose(bonusSettings, Generator.FrequencyRandomInt(weight));
			}

			return bonusGenerator;
		}
		
		public IGenerator<int> GetIndexGenerator()
		{
			if (bonusIndexGenerator == null)
			{
				float[] weight = new float[bonusSettings.Length];
				for(int i = 0; i < bonusSettings.Length; i++)
					weight[i] = bonusSettings[i].weight;

				bonusIndexGenerator = Generator.FrequencyRandomInt(weight);
			}
			
			return bonusIndexGenerator;
		}
		
		[Serializable]
		public sealed class BonusSetting
		{
			public ItemType itemType;
			public int numItems;
			public float weight;
		}
	}
}
