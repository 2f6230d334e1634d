/*
 * Base asset that turns a configured set of item numbers into a generator of board items.
 * generatingType chooses how the numbers are drawn, and each number is passed to CreateItem, which
 * subclasses override. The base CreateItem returns null and CountItemsInBoard returns 0.
 */
using UnityEngine;
using IxroMex.Utils;
using IxroMex.Core;
using Gamelogic.Extensions.Algorithms;
using System;


namespace IxroMex.Config
{
	public class TileItemCollection : ScriptableObject, IItemGenerator<IItemAttachable>
	{
		public GameObject itemPrefab;
		public int spriterFolderId;
		public Sprite[] spriteCollection;
		public IntArraySetting itemSetting;
		public GeneratingType generatingType;

		[Header("Weighted Random Generator Setting")]
		public FrequencySetting weights;

		[Header("Fixed Generator Setting")]
		public int[] sequences;

		[Header("Uniform Sample Generator Setting")]
		public int numSamples;

		/// <summary>
		/// Fixed indexes sequences with Generator.Count over its length; UniformSample picks
		/// numSamples values once at build time and chooses among them uniformly; the default
		/// chooses uniformly over all values.
		/// </summary>
		public IGenerator<IItemAttachable> BuildGenerator()
		{
			switch (generatingType)
			{
				case GeneratingType.Fixed:
					return Generator.Choose(sequences, Generator.Count(sequences.Length)).Select(x => CreateItem(x));
				case GeneratingType.WeightedRandom:
					return Generator.Choose(itemSetting.Values, Generator.FrequencyRandomInt(weights.GetFrequencies())).Select(x => CreateItem(x));
				case GeneratingType.UniformSample:
					var samples = new System.Collections.Generic.List<int>(itemSetting.Values.SampleRandom(numSamples));
					Debug.Log("TileItemCollection - Sub items: " + string.Join(", ", samples));
					return Generator.ChooseUniformRandom(samples).Select(x => CreateItem(x));
				default:
					return Generator.ChooseUniformRandom(itemSetting.Values).Select(x => CreateItem(x));
			}
		}

		/// <summary>
		/// Returns null when the request's item group does not match this asset's name.
		/// </summary>
		public IGenerator<IItemAttachable> BuildGenerator(GameItemRequest request)
		{
			return request.itemGroup.Match(this.name) ? this.BuildGenerator() : null;
		}

		public virtual int CountItemsInBoard(Board board)
		{
			return 0;
		}

		public virtual IItemAttachable CreateItem(int number)
		{
			return null;
		}
	}
}
