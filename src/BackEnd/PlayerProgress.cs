/*
 * Tracks milestone progress and missions under the "PlayerProgress" save key. AddMission checks or
 * assigns an id and queues the mission in readyMissions, and ActivateMission later moves it into
 * missionHistory. lastMissionId is a high-water mark that new ids must exceed. SetProgress wipes
 * both lists and restarts numbering from a given count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IxroMex.Config;
using IxroMex.Utils;
using UnityEngine;

namespace IxroMex.BackEnd
{
	[Serializable]
	public class PlayerProgress : PersistentData
	{
		[SerializeField]
		private int currentMilestone;

		[SerializeField]
		private int lastMissionId;

		[SerializeField]
		private List<MissionScore> missionHistory = new List<MissionScore>();

		[SerializeField]
		private List<MissionScore> readyMissions = new List<MissionScore>();

		protected override void DoLoad()
		{
			SaveLoad.EncLoad("PlayerProgress", this);
		}

		protected override void DoSave()
		{
			SaveLoad.EncSave("PlayerProgress", this);
		}

		/// <summary>
		/// Recomputes levelConfig from the given config for every mission in both lists.
		/// </summary>
		public void UpdateMissionsLevelConfig(PlayingProgressConfig config)
		{
			foreach(var playedMission in missionHistory)
			{
				playedMission.mission.levelConfig = config.GetLevelConfig(playedMission.mission);
			}

			foreach(var readyMission in readyMissions)
			{
				readyMission.mission.levelConfig = config.GetLevelConfig(readyMission.mission);
			}
		}

		public void NextMilestone()
		{
			currentMilestone++;
			SetDirty();
		}

		public void RemoveMission(MissionScore missionScore)
		{
			if(missionHistory.Remove(missionScore))
			{
				SetDirty();
			}
			else
			{
				Debug.LogWarning("PlayerProgress - Remove non-existing mission");
			}
		}

		/// <summary>
		/// An id of 0 gets lastMissionId + 1 (last 7 gives 8); an id at or below lastMissionId is
		/// rejected; a higher id raises the mark. A mission already queued returns false after the
		/// id step.
		/// </summary>
		public bool AddMission(MissionScore missionScore)
		{
			if (missionScore.mission.id == 0)
			{
				missionScore.mission.id = ++lastMissionId;
			}
			else if (missionScore.mission.id <= lastMissionId)
			{
				Debug.LogWarning("PlayerProgress - Mission already played: #" + missionScore.mission.id);
				return false;
			}
			else
			{
				lastMissionId = missionScore.mission.id;
			}
			SetDirty();
			if (readyMissions.Contains(missionScore))
			{
				return false;
			}
			readyMissions.Add(missionScore);
			return true;
		}

		/// <summary>
		/// Only a mission currently in readyMissions is moved; anything else just logs a warning.
		/// </summary>
		public void ActivateMission(MissionScore newMission)
		{
			if(readyMissions.Remove(newMission))
			{
				missionHistory.Add(newMission);
				SetDirty();
			}
			else
			{
				Debug.LogWarning("PlayerProgress - Remove non-existing mission");
			}
		}

		/// <summary>
		/// Zeroes the delay of the first ready mission with that id only; an unknown id changes
		/// nothing.
		/// </summary>
		public void ResetMissionReadyDelay(int missionId)
		{
			for(int i=0; i<readyMissions.Count; i++)
			{
				if(readyMissions[i].mission.id == missionId)
				{
					readyMissions[i].SetReadyDelay(TimeSpan.Zero);
					SetDirty();
					break;
				}
			}
		}

		/// <summary>
		/// Returns the first count ready missions in queue order: count 0 or less gives an empty
		/// list, and with 5 queued a count of 8 gives all 5.
		/// </summary>
		public List<MissionScore> GetReadyMissions(int count)
		{
			return count <= 0 ? new List<MissionScore>() : readyMissions.GetRange(0, Mathf.Min(count, readyMissions.Count));
		}

		/// <summary>
		/// History missions come first, then ready ones, in a new list.
		/// </summary>
		public List<MissionScore> GetRecentMissions()
		{
			var recentMissions = new List<MissionScore>(missionHistory);
			recentMissions.AddRange(readyMissions);
			return recentMissions;
		}

		/// <summary>
		/// Clears both lists and sets lastMissionId to completedMissions, so the next auto-assigned
		/// id is completedMissions + 1.
		/// </summary>
		public void SetProgress(int milestone, int completedMissions)
		{
			currentMilestone = milestone;
			lastMissionId = completedMissions;
			missionHistory.Clear();
			readyMissions.Clear();
			SetDirty();
		}

		public int LastMissionId
		{
			get
			{
				return lastMissionId;
			}
		}

		public int CurrentMilestoneId
		{
			get
			{
				return currentMilestone;
			}
		}

		public int TotalMissions
		{
			get
			{
				return missionHistory.Count + readyMissions.Count;
			}
		}

		public int MissionsInQueue
		{
			get
			{
				return readyMissions.Count;
			}
		}

		/// <summary>
		/// Returns the live list; changes made through it do not mark the progress dirty.
		/// </summary>
		public List<MissionScore> MissionHistory
		{
			get
			{
				return missionHistory;
			}
		}

		/// <summary>
		/// The most recently activated mission, or null when none has been activated.
		/// </summary>
		public MissionScore LastMission
		{
			get
			{
				return missionHistory.Count > 0 ? missionHistory[missionHistory.Count - 1] : null;
			}
		}

		public bool HasCrazyMission
		{
			get
			{
				foreach(var m in missionHistory)
				{
					if (m.mission.difficulty == MissionDifficulty.Crazy)
						return true;
				}

				foreach(var m in readyMissions)
				{
					if (m.mission.difficulty == MissionDifficulty.Crazy)
						return true;
				}

				return false;
			}
		}
	}
}
