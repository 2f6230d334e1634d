/*
 * Builds a short friend summary from the JSON object stored under key (by default
 * summaryFriendData) in a friend record, returning null when that object is absent. The level and
 * mission count default to 0, and companions stays null when the list is missing.
 */
using System;
using System.Collections;
using IxroMex.Utils;
using LitJson;

namespace IxroMex.BackEnd
{
    [Serializable]
    public sealed class PlayerSummary
    {
        public int expLevel;
        public int completeMissions;
        public string[] companions;
        
        public static PlayerSummary ParseJson(JsonData friendData, string key = "summaryFriendData")
        {
            JsonData summary = JsonHelper.ValueAsJson(friendData, key);
            if (summary == null) return null;

            PlayerSummary instance = new PlayerSummary();
            instance.expLevel = JsonHelper.ValueAsInt(summary, "experienceLevel", 0);
            instance.completeMissions = JsonHelper.ValueAsInt(summary, "completeMissions", 0);
            IList companions = JsonHelper.ValueAsList(summary, "companions");
            if (companions != null)
            {
                instance.companions = new string[companions.Count];
                int count = 0;
                foreach (object entry in companions)
                {
                    // Fills the array in list order, so ["cat","owl"] gives companions[0] = "cat"
                    // and companions[1] = "owl".
                    instance.companions[count++] = (string)(entry as JsonData);
                }
            }
            return instance;
        }
    }
}
