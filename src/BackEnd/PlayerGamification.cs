/*
 * Holds achievement and milestone definitions plus the player's progress, saved encrypted under
 * "PlayerGamification". LoadFromJson replaces the definitions; ParseAchievedMilestones records the
 * ids of milestones the server reports as SATISFIED. GetPendingRewards then turns each recorded
 * milestone not yet marked achieved into rewards and marks it, so its rewards come out once.
 * Earned achievements are kept by name and matched to their definitions when read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LitJson;
using UnityEngine;
using IxroMex.Utils;

namespace IxroMex.BackEnd
{
	[Serializable]
	public sealed class PlayerGamification : PersistentData
	{
		[SerializeField]private List<Achievement> achievements = new List<Achievement>();
		[SerializeField]private List<BCMilestone> milestones = new List<BCMilestone>();

		/// <summary>
		/// Milestone ids the server reported satisfied, whether or not their rewards were handed
		/// out yet.
		/// </summary>
		[SerializeField]private List<string> achievedMilestones = new List<string>();
		/// <summary>
		/// Achievement names; a name with no matching definition is skipped by
		/// GetAchievedAchievements.
		/// </summary>
		[SerializeField]private List<string> achievedAchievements = new List<string>();

		protected override void DoLoad()
		{
			SaveLoad.EncLoad("PlayerGamification", this);
		}

		protected override void DoSave()
		{
			SaveLoad.EncSave("PlayerGamification", this);
		}

		public static void Delete()
		{
			SaveLoad.EncDelete("PlayerGamification");
		}

		public void SetDefaultAchievments(ICollection<Achievement> defaultAchievements)
		{
			// Defaults fill only an empty list, so loaded or server definitions are not
			// overwritten.
			if (achievements.Count == 0) 
			{
				achievements.AddRange (defaultAchievements);
			}
		}

		public ICollection<BCMilestone> Milestones
		{
			get
			{
				return milestones.AsReadOnly();
			}
		}

		public List<Achievement> GetAchievedAchievements()
		{
			List<Achievement> result = new List<Achievement>();
			foreach (string name in achievedAchievements)
			{
				Achievement achievement = GetAchievement(name);
				if (achievement != null)
				{
					result.Add(achievement);
				}
			}
			return result;
		}

		public void LoadFromJson(JsonData response) 
		{
			if (response == null)
			{
				return;
			}

			// New lists replace the definitions outright; achievedMilestones and
			// achievedAchievements are kept as they were.
			achievements = new List<Achievement>();
			System.Collections.IList achievementList = response["achievements"] as System.Collections.IList;
			foreach (object achievementItem in achievementList)
			{
				achievements.Add(Achievement.FromJson(achievementItem as JsonData));
			}

			milestones = new List<BCMilestone>();
			System.Collections.IList milestoneList = response["milestones"] as System.Collections.IList;
			foreach (object milestoneItem in milestoneList)
			{
				BCMilestone milestone = BCMilestone.FromJson(milestoneItem as JsonData);
				// Only milestones whose AchievementName is non-null are kept.
				if (milestone.AchievementName != null)
				{
					milestones.Add(milestone);
				}
			}
			// Ordering comes from BCMilestone's own comparison.
			milestones.Sort();
			SetDirty();
		}

		public void ParseAchievedMilestones(JsonData response)
		{
			Debug.Log("ParseAchieveMilestones Parsing achieved milestones: " + response.ToJson());
			System.Collections.IList milestoneStatuses = response.ValueAsList("milestones");
			if (milestoneStatuses == null)
			{
				Debug.LogWarning("ParseAchievedMilestones - no `milestones` element");
				return;
			}

			foreach (object milestoneItem in milestoneStatuses)
			{
				JsonData milestone = milestoneItem as JsonData;
				string id = milestone["id"].ValueAsString(string.Empty);
				string status = milestone["status"].ValueAsString(string.Empty);
				// Only the exact status "SATISFIED" counts, and nothing here removes an id, so
				// other statuses leave earlier records in place.
				if (status == "SATISFIED" && !achievedMilestones.Contains(id))
				{
					achievedMilestones.Add(id);
					SetDirty();
				}
			}
			Save();
		}

		public List<Reward> GetPendingRewards() 
		{
			List<Reward> rewards = new List<Reward>();
			foreach (string milestoneId in achievedMilestones)
			{
				// e.g. recorded ids A and B with A already achieved: only B's rewards are returned
				// and B is flagged. An id with no loaded definition stays recorded and can still
				// pay out after a later LoadFromJson supplies it.
				BCMilestone milestone = milestones.Find(m => m.id == milestoneId);
				if (milestone != null && !milestone.achieved)
				{	
					milestone.achieved = true;
					SetDirty();
					rewards.AddRange (milestone.rewards);
				}
			}
			Save();
			return rewards;
		}

		public bool AddAchievedAchievement(string achievementName)
		{
			// Returns true on the first call for a name, including one that a milestone grants.
			if (!achievedAchievements.Contains(achievementName))
			{
				achievedAchievements.Add(achievementName);
				SetDirty();
				return true;
			}
			return false;
		}

		public Achievement GetAchievement(string achievementName)
		{
			// Linear search by id; the first match wins, null when none.
			foreach (Achievement achv in achievements)
			{
				if (achv.id == achievementName)
				{
					return achv;
				}
			}
			return null;
		}

		public Achievement GetAchievement(BCMilestone milestone)
		{
			return GetAchievement(milestone.AchievementName);
		}

		/// <summary>
		/// Returns the first milestone carrying an Achievement-type reward with this name, or null
		/// if none does.
		/// </summary>
		public BCMilestone GetAchievementMilestone(string achievementName)
		{
			foreach (BCMilestone milestone in milestones)
			{
				foreach (Reward reward in milestone.rewards)
				{
					if (reward.rewardType == Reward.RewardType.Achievement && reward.achievementName == achievementName)
					{
						return milestone;
					}
				}
			}
			return null;
		}
	}
}
