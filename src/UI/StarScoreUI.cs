/*
 * Shows a result's star count and sets the coin bonus counter from the coins of the given score
 * scheme.
 */
using UnityEngine;

using IxroMex.Graphics;
using IxroMex.BackEnd;

namespace IxroMex.UI {

	public class StarScoreUI : MonoBehaviour {
		public RatingStars starsHolder;

		public CounterHolder coinsBonus;

		public void SetScoreSchema(int stars, MissionScore.ScoreScheme scoreScheme){
			starsHolder.ShowStars (stars);
			coinsBonus.Value = scoreScheme.coins;
		}

	}
}
