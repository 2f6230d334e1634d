/*
 * Uses a hint item to show one available move on the board by flashing its two tiles. One hint is
 * taken from the inventory only when the move found differs from the one already shown. The shown
 * hint is forgotten when a matching finishes, so the next use charges again.
 */
using UnityEngine;
using System;

using Gamelogic.Extensions;

using IxroMex.Core;
using IxroMex.Graphics;

namespace IxroMex.UI{

	public class HintItem : PowerItem{
		TilePair currentHint;

		public HintItem(){
			itemType = ItemType.Hint;
		}

		void OnEnable(){
			GameManager.instance.eventManager.onMatchingFinish.AddListener (OnMatchingFinish);
		}

		void OnDisable(){
			GameManager.instance.eventManager.onMatchingFinish.RemoveListener(OnMatchingFinish);
		}

		void OnMatchingFinish(object sender, EventArgs args){
			currentHint = null;
		}

		/// <summary>
		/// A repeat of the same pair is shown again at no cost. If the board finds no move, any
		/// hint still held is shown again, and only with none held is the warning logged.
		/// </summary>
		protected override void ApplyItem ()
		{
			Board board = Singleton<GamePlayManager>.Instance.game.board;
			TilePair hint = board.FindMove (false);
			if (hint != null && !hint.SamePair (currentHint)) {
				GameManager.instance.playerManager.UpdateInventory (ItemType.Hint, -1);
				currentHint = hint;
			}

			if (currentHint != null) {
				Debug.Log ("Move: " + currentHint.first.position + " " + currentHint.second.position);
				Singleton<GamePlayManager>.Instance.boardBehaviour.tileBehaviours [currentHint.first].OnTileHint ();
				Singleton<GamePlayManager>.Instance.boardBehaviour.tileBehaviours [currentHint.second].OnTileHint ();
			} else {
				Debug.LogWarning ("NO MOVES");
			}


		}
	}

}
