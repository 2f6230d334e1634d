/*
 * Combines several tile collections into one generator that picks among their generators uniformly
 * at random.
 */
using UnityEngine;
using System.Collections.Generic;
using IxroMex.Utils;
using IxroMex.Core;
using Gamelogic.Extensions.Algorithms;

namespace IxroMex.Config
{
	[CreateAssetMenu(fileName = "ItemGenerator.asset", menuName = "Items Generator")]
	public class TileItemGenerator : ScriptableObject, IItemGenerator<IItemAttachable>
	{
		public TileItemCollection[] pairCollections;

		public IGenerator<IItemAttachable> BuildGenerator()
		{
			IList<IGenerator<IItemAttachable>> generators = new List<IGenerator<IItemAttachable>>();
			foreach(var collection in pairCollections)
			{
				generators.Add(collection.BuildGenerator());
			}

			return Generator.ChooseUniformRandom(generators);
		}

		/// <summary>
		/// Only collections whose names match the request's item group take part in the random
		/// choice.
		/// </summary>
		public IGenerator<IItemAttachable> BuildGenerator(GameItemRequest request)
		{
			IList<IGenerator<IItemAttachable>> generators = new List<IGenerator<IItemAttachable>>();
			foreach(var collection in pairCollections)
			{
				if (request.itemGroup.Match(collection.name))
					generators.Add(collection.BuildGenerator());
			}
			return Generator.ChooseUniformRandom(generators);
		}

		/// <summary>
		/// Total across every collection, each counting only its own item type.
		/// </summary>
		public int CountItemsInBoard(Board board)
		{
			var count = 0;
			foreach(var gen in pairCollections)
			{
				count += gen.CountItemsInBoard(board);
			}
			return count;
		}
	}
}
