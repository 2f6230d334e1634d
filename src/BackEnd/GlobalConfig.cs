using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using IxroMex.Utils;

namespace IxroMex.BackEnd
{
	/// <summary>
	/// Server-supplied config values, stored encrypted as name/value strings and read with typed
	/// defaults.
	/// </summary>
	[Serializable]
	public sealed class GlobalConfig : PersistentData
	{
		[Serializable]
		public enum VarName
		{
			gamification_version,	// the version of the definition of achievements, the should be updated when version upgrades
			random_interstitial,	// show interstitial every X uses
			ad_to_play_min_waiting,	// short waiting time for free play
			ad_to_play_max_waiting,	// max waiting time for free play
			ad_to_play_max_waiting_video,	// max waiting time for watching video
			login_reminder,	// days to remind user to login
			login_reward_coins,	// coins to give user for login after reminder period

			rating_reminder,	// automatic remind player to rate the app - every n app starts

			overheat_recycle_time,	// days of the recycling dog cards
			resting_scale,	// resting time scale -- the resting time is animation duration * scale
			overheat_time,	// seconds to overheat
			cooling_time,	// reducing overheat time in second

			mission_delay_scale,	// previous mission scale when delay, don't get free coins
			next_mission_delay_scale,	// unlock next mission scale when delay, don't get free coins
		}

		[Serializable]
		public sealed class Variable
		{
			public string name;
			public string value;
		}

		[SerializeField]private List<Variable> variables = new List<Variable>();
	
		protected override void DoLoad()
		{
			SaveLoad.EncLoad ("GlobalConfig", this);
		}
		
		protected override void DoSave()
		{
			SaveLoad.EncSave("GlobalConfig", this);
		}
	
		public static void Delete()
		{
			SaveLoad.EncDelete("GlobalConfig");
		}

		public void LoadFromJson(JsonData configJson)
		{
			if (configJson == null) 
			{
				return;
			}

			// Existing values are cleared only when new JSON is present, so a null response keeps
			// the cached config. The JSON keys are ignored, and each element supplies its own name
			// and value.
			variables.Clear();
			foreach (string key in configJson.Keys) 
			{
				JsonData element = configJson.ValueAsJson(key);
				Variable variable = new Variable();
				variable.name = element["name"].ValueAsString(string.Empty);
				variable.value = element["value"].ValueAsString(string.Empty);
				variables.Add(variable);
			}
			SetDirty();
		}

		/// <summary>
		/// Linear search by enum name. If names repeat, the first match wins.
		/// </summary>
		public string Get(VarName name, string defaultValue)
		{
			foreach (Variable variable in variables)
			{
				if (variable.name == name.ToString())
				{
					return variable.value;
				}
			}
			return defaultValue;
		}

		public int Get(VarName name, int defaultValue)
		{
			int val;
			// A missing or non-numeric value falls back to the default. For example, "abc" or ""
			// returns defaultValue.
			if (int.TryParse(Get(name, string.Empty), out val)) 
			{
				return val;
			}
			return defaultValue;
		}

		public float Get(VarName name, float defaultValue)
		{
			// Parsing uses the current culture, so whether "1.5" parses depends on the device
			// locale.
			float val;
			if (float.TryParse(Get(name, string.Empty), out val)) 
			{
				return val;
			}
			return defaultValue;
		}
	}

}
