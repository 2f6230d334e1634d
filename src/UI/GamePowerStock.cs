/*
 * On game start, builds one counter for each item stock in the level's power config, using the
 * prefab listed for that stock's power type, and parents it under this panel. It then passes game
 * events on to those counters. A board update refreshes every counter's indicator. A stock update
 * from the config pauses all counters and marks only the one holding that stock as active. A
 * finished matching of a tracked power type updates and resumes every counter.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.Events;

using Gamelogic.Extensions;

using IxroMex.Core;
using IxroMex.Config;
using IxroMex.Utils;
using IxroMex.Graphics;

namespace IxroMex.UI {

	public class GamePowerStock : MonoBehaviour {

		/// <summary>
		/// Inspector pairing of an item type with the counter prefab built for it.
		/// </summary>
		[Serializable]
		public class PowerItemPrefab{
			public ItemType type;
			public GameObject prefab;
		}

		public PowerItemPrefab[] powerItemPrefabs;
		public AnimationTrigger stockReadyAnimation;

		List<PowerItemStock> powerItemBehaviours;
		PowerGeneratingConfig powerConfig;

		void Start(){
			powerItemBehaviours = new List<PowerItemStock>();
		}

		void OnEnable(){
			GameManager.instance.eventManager.onGameStart.AddListener (OnGameStart);
			GameManager.instance.eventManager.onGameBoardUpdate.AddListener (OnBoardUpdate);
			GameManager.instance.eventManager.onMatchingFinish.AddListener (OnMatchingFinish);
		}

		void OnDisable(){
			GameManager.instance.eventManager.onGameStart.RemoveListener (OnGameStart);
			GameManager.instance.eventManager.onGameBoardUpdate.RemoveListener (OnBoardUpdate);
			GameManager.instance.eventManager.onMatchingFinish.RemoveListener (OnMatchingFinish);
		}

		/// <summary>
		/// The stock listener is added in OnGameStart, not OnEnable, so it is removed here on
		/// destroy rather than in OnDisable.
		/// </summary>
		void OnDestroy(){
			if (powerConfig != null) {
				powerConfig.onStockUpdate.RemoveListener (OnStockUpdate);
			}
		}

		void OnGameStart(object sender, EventArgs args){
			powerConfig = Singleton<GamePlayManager>.Instance.levelConfig.powerGeneratorConfig;

			if (powerConfig != null) {
				
				foreach (PowerGeneratingConfig.ItemStock stock in powerConfig.itemStock) {
					CreateCounter (stock);
				}

				// Added on every game start and removed when this panel is destroyed, so a later
				// scene's start on the same config does not call this panel.
				powerConfig.onStockUpdate.AddListener (OnStockUpdate);
				if (stockReadyAnimation != null) {
					stockReadyAnimation.Trigger ();
				}
			}
		}

		/// <summary>
		/// Only reacts when one of this panel's counters holds a stock equal by == to the updated
		/// one; then every counter pauses and only that one shows as active.
		/// </summary>
		void OnStockUpdate (PowerGeneratingConfig.ItemStock stock){
			bool related = false;
			foreach (PowerItemStock item in powerItemBehaviours) {
				if (item.ItemStock == stock) {
					related = true;
					break;
				}
			}

			if (related) {
				foreach (PowerItemStock item in powerItemBehaviours) {
					item.PauseIndicator (item.ItemStock == stock);
				}	
			}

		}

		/// <summary>
		/// The args are cast to FinishEvent, so any other args type throws. If any counter's stock
		/// has the finished power type, all counters update and resume, not just the matching one.
		/// </summary>
		void OnMatchingFinish (object sender, EventArgs args){
			MatchingAnimationEvent.FinishEvent e = (MatchingAnimationEvent.FinishEvent)args;

			bool related = false;
			foreach (PowerItemStock item in powerItemBehaviours) {
				if (item.ItemStock.powerType == e.powerType) {
					related = true;
					break;
				}
			}

			if (related) {
				foreach (PowerItemStock item in powerItemBehaviours) {
					item.UpdateStock();
					item.ResumeIndicator();
				}	
			}

		}

		void OnBoardUpdate (object sender, EventArgs args){
			foreach (PowerItemStock item in powerItemBehaviours) {
				item.UpdateIndicator ();
			}	
		}

		/// <summary>
		/// A stock whose type has no prefab entry gets no counter. The prefab must carry a
		/// PowerItemStock, and SetParent with false keeps the prefab's local layout instead of its
		/// world position.
		/// </summary>
		void CreateCounter(PowerGeneratingConfig.ItemStock stock){
			GameObject prefab = GetPrefab (stock.powerType);
			if (prefab != null) {
				GameObject instance = Instantiate (prefab);
				instance.transform.SetParent (transform, false);

				PowerItemStock item = instance.GetComponent<PowerItemStock> ();
				item.ItemStock = stock;
				powerItemBehaviours.Add (item);
			}
		}

		/// <summary>
		/// The first entry with the type wins if a type is listed twice; returns null when none
		/// matches.
		/// </summary>
		GameObject GetPrefab(ItemType powerType){
			foreach (PowerItemPrefab prefab in powerItemPrefabs) {
				if (prefab.type == powerType) {
					return prefab.prefab;
				}
			}
			return null;
		}
	}
}
