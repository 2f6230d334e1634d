/*
 * Tracks play time with a clock that rises during play and drains at restingScale while paused,
 * and flags the player as overheated past overheatingTime. Game events switch playing on and off,
 * Update advances the clock each frame, and GetNextMissionDelay turns the clock and the mission
 * queue into a wait time. Load restores the clock from encrypted prefs, subtracting the real time
 * since the last save. Save writes it back on scene unload and destroy. GlobalConfig values
 * override the inspector defaults wherever both exist.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

using Gamelogic.Extensions;

using IxroMex.Core;
using IxroMex.Utils;
using IxroMex.BackEnd;

namespace IxroMex.Graphics
{
	public class PlayingClockManager : MonoBehaviour
	{

		[System.Serializable]
		public sealed class MissionDelaySetting
		{
			public float playingTime;
			public float nextMissionDelay;
		}

		[TooltipAttribute("In minutes")]
		public int fullCycleRestingTime = 60;

		public MissionDelaySetting[] missionDelaySettings;
		public float restingScale = 0.5f;
		public float overheatingTime = 30 * 60;
		public float coolingTime = 10 * 60;

		[Header("Properties for tracing")]
		public float playingTime = 0;
		public bool playing = false;
		public bool playerOverheated = false;

		private bool loaded = false;

		/// <summary>
		/// While the player is overheated, the delay is the full overheat_recycle_time in minutes.
		/// Otherwise the first setting whose scaled playingTime is at or above the clock wins, so
		/// array order matters; if none matches, the delay is 0. Example: settings (300s, 60s) and
		/// (600s, 120s), scale 1, clock 400s and 2 missions queued give 120 × 3 × 1 = 360 seconds.
		/// </summary>
		public System.TimeSpan GetNextMissionDelay()
		{
			GlobalConfig config = GameManager.instance.baasManager.globalConfig;
			int numberInQueue = GameManager.instance.progressManager.playerProgress.MissionsInQueue;

			if (playerOverheated)
			{
				return System.TimeSpan.FromMinutes(config.Get(GlobalConfig.VarName.overheat_recycle_time, this.fullCycleRestingTime));
			}
	
			float delayTime = 0;
			float timeScale = config.Get(GlobalConfig.VarName.mission_delay_scale, 1f);
			foreach (var setting in this.missionDelaySettings)
			{
				if (playingTime <= setting.playingTime * timeScale)
				{
					delayTime = setting.nextMissionDelay * timeScale;
					break;
				}
			}

			float actualDelayTime = delayTime * (numberInQueue + 1) * config.Get(GlobalConfig.VarName.next_mission_delay_scale, 1f);
			return System.TimeSpan.FromSeconds(actualDelayTime);
		}

		public void Save()
		{
			// Skipped until Load has run, so an early save cannot overwrite the stored clock with
			// the default 0.
			if (loaded)
			{
				UEncryptPrefs.SetString("lastPlayDateTime", System.DateTime.Now.ToString("G"));
				UEncryptPrefs.SetFloat("lastPlayingTime", playingTime);
				Debug.Log("PlayingClockManager Saved");
			}
		}

		public void Load()
		{
			string lastPlayTime = UEncryptPrefs.GetString("lastPlayDateTime");
			playingTime = UEncryptPrefs.GetFloat("lastPlayingTime", 0);
			Debug.Log(string.Format("Last Played at {0}, total time {1}", lastPlayTime, playingTime));

			System.DateTime lastPlayingDateTime;
			try
			{
				lastPlayingDateTime = System.DateTime.Parse(lastPlayTime);
			}
			catch (System.Exception)
			{
				// An unreadable or missing date counts as now, so the stored clock is kept without
				// any offline drain.
				lastPlayingDateTime = System.DateTime.Now;
			}

			GlobalConfig config = GameManager.instance.baasManager.globalConfig;
			int recycleTimeInMinutes = config.Get(GlobalConfig.VarName.overheat_recycle_time, this.fullCycleRestingTime);
			float overheatingTime = config.Get(GlobalConfig.VarName.overheat_time, this.overheatingTime);
			
			System.TimeSpan deltaTime = System.DateTime.Now - lastPlayingDateTime;
			// A break of at least the recycle time clears the clock; a shorter break drains it by
			// one second per real second, not at restingScale.
			if (deltaTime.TotalMinutes >= recycleTimeInMinutes)
			{
				playingTime = 0;
			}
			else
			{
				playingTime -= (float)deltaTime.TotalSeconds;
				if (playingTime < 0)
				{
					playingTime = 0;
				}
			}

			playerOverheated = playingTime >= overheatingTime;
			loaded = true;
		}

		// Use this for initialization
		void Start()
		{
			GameManager.instance.eventManager.onGameStart.AddListener(OnPlaying);
			GameManager.instance.eventManager.onGameResume.AddListener(OnPlaying);
			GameManager.instance.eventManager.onGamePause.AddListener(OnPause);
			GameManager.instance.eventManager.onGameOver.AddListener(OnPause);
			
			// Saves whenever any scene unloads, not only when this object's scene does.
			SceneManager.sceneUnloaded += (Scene scene) => {
				this.Save();
			};
		}

		void OnDestroy()
		{
			this.Save();
		}

		private void OnPlaying(System.Object sender, System.EventArgs args)
		{
			this.playing = true;
		}

		private void OnPause(System.Object sender, System.EventArgs args)
		{
			this.playing = false;
		}
		
		// Update is called once per frame
		void Update()
		{
			GlobalConfig config = GameManager.instance.baasManager.globalConfig;
			float overheatingTime = config.Get(GlobalConfig.VarName.overheat_time, this.overheatingTime);
			float coolingTime = config.Get(GlobalConfig.VarName.cooling_time, this.coolingTime);
			float restingScale = config.Get(GlobalConfig.VarName.resting_scale, this.restingScale);

			// Playing adds real frame time; otherwise the clock drains at restingScale of frame
			// time and stops at 0.
			if (playing)
			{
				playingTime += Time.deltaTime;
			}
			else if (playingTime > 0)
			{
				playingTime -= Time.deltaTime * restingScale;
				if (playingTime < 0)
				{
					playingTime = 0;
				}
			}

			if (playingTime >= overheatingTime && !playerOverheated)
			{
				Debug.Log("PlayingClockManager - Over Heated");
				playerOverheated = true;
				// Crossing the limit adds coolingTime on top, so the player must rest until the
				// clock drains back below overheatingTime. With restingScale 0.5 and coolingTime
				// 600, that takes at least 1200 seconds of rest.
				playingTime += coolingTime;
			}
			else if (playingTime < overheatingTime && playerOverheated)
			{
				Debug.Log("PlayingClockManager - Cooled Down");
				playerOverheated = false;
				// Cooling down makes the progress manager generate new missions.
				GameManager.instance.progressManager.GenerateNewMissions();
			}
		}

	}
}
