/*
 * Picks random playing tips while avoiding an immediate repeat of the previous pick.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Gamelogic.Extensions;
using Gamelogic.Extensions.Algorithms;

namespace IxroMex.Config
{
	[CreateAssetMenuAttribute(fileName = "PlayingTips.asset", menuName = "Playing Tips Setting")]
	public class PlayingTipsSetting: ScriptableObject
	{

		[Serializable]
		public sealed class PlayingTip
		{
			public string content;
			public string iconName;
		}

		public List<PlayingTip> tips;
		public GameObject playingTipPrefab;

		private PlayingTip lastTip;

		public PlayingTip RandomTip() {
			PlayingTip newPick = tips.RandomItem ();
			// Redraws up to tips.Count times while the pick equals the last tip, so a repeat is
			// unlikely but possible, and certain with a single tip.
			for (int k = tips.Count; newPick == lastTip && k > 0; k--) {
				newPick = tips.RandomItem ();
			}
			lastTip = newPick;
			return newPick;
		}
	}
}
