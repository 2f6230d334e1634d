/*
 * Mission that completes once currentQuantity reaches targetQuantity; it never reports game over.
 */
using UnityEngine;
using IxroMex.Core;


namespace IxroMex.Config
{
	[System.Serializable]
	public class CollectiblesMission : IGameMission
	{
		public CollectiblesConfig collectibles;
		public int targetQuantity = 0;

		[HideInInspector]
		public int currentQuantity = 0;

		public void Reset()
		{
			currentQuantity = 0;
		}

		public bool MissionCompleted(Game game)
		{
			// A targetQuantity of 0 counts as completed at once.
			return currentQuantity >= targetQuantity;
		}

		public bool IsGameOver(Game game)
		{
			return false;
		}
	}
}
