/*
 * Keeps social and global leaderboards from a brainCloud server script in memory, keyed by
 * leaderboard id. LoadAllLeaderboards runs the script. On success, the response's "social" and
 * "global" arrays replace both dictionaries, the dirty flag is cleared and onLeaderboardsReady
 * fires. Invalidate marks the data stale until the next successful load, and LeaderboardsReady
 * reports whether usable data is present.
 */
using IxroMex.BackEnd;
using IxroMex.BackEnd.BrainCloud;
using UnityEngine.Events;
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using IxroMex.Utils;

namespace IxroMex.Graphics
{

    public class LeaderboardManager : MonoBehaviour
    {

        [Serializable]
        public sealed class LeaderboardRecord
        {
            public string playerId;
            public string playerName;
            public string pictureUrl;
            public int rank;
            public int score;
        }

        [Serializable]
        public sealed class Leaderboard
        {
            public string id;
            public List<LeaderboardRecord> records = new List<LeaderboardRecord>();
        }

        /// <summary>
        /// Needs both collections non-empty and no pending invalidation. For example, a response
        /// with social boards but an empty global array leaves this false even after a successful
        /// load.
        /// </summary>
        public bool LeaderboardsReady { get { return socialLeaderboards.Count > 0 && globalLeaderboards.Count > 0 && !dirtyFlag; } }

        /// <summary>
        /// Fired after both a successful and a failed load, so listeners should check
        /// LeaderboardsReady rather than assume fresh data.
        /// </summary>
        public UnityEvent onLeaderboardsReady = new UnityEvent();

        private Dictionary<string, Leaderboard> socialLeaderboards = new Dictionary<string, Leaderboard> ();
        private Dictionary<string, Leaderboard> globalLeaderboards = new Dictionary<string, Leaderboard> ();
        private bool dirtyFlag = false;

        public Leaderboard GetLeaderboard(string leaderboardId, bool social)
        {
            var leaderboards = social ? socialLeaderboards : globalLeaderboards;
            Leaderboard leaderboard = null;
            // When the id is absent, TryGetValue leaves leaderboard null, and callers get null.
            leaderboards.TryGetValue(leaderboardId, out leaderboard);
            return leaderboard;
        }

        public void Invalidate ()
        {
            dirtyFlag = true;
        }

        public void LoadAllLeaderboards () {
            var scriptRunner = new BCScriptRunner ("LoadAllLeaderboards");
            var scriptAction = scriptRunner
                .SetSuccessCallback ((JsonData response) => {
                ReadLeaderboards (socialLeaderboards, response ["social"]);
                ReadLeaderboards (globalLeaderboards, response ["global"]);
                dirtyFlag = false;
                onLeaderboardsReady.Invoke ();
            })
                .SetFailureCallback ((code, message) => {
                // On failure, both dictionaries and the dirty flag are left untouched. Earlier
                // boards stay readable and LeaderboardsReady keeps its previous value.
                onLeaderboardsReady.Invoke ();
            });
            BrainCloudManager.RunAuthenticatedAction (scriptAction);
        }

        private void ReadLeaderboards(Dictionary<string, Leaderboard> leaderboards, JsonData response) {
            // Clearing first drops boards missing from the new response. Add then throws
            // ArgumentException if two boards in one response share an id.
            leaderboards.Clear ();
            foreach (var item in (IList)response) {
                var data = item as JsonData;
                var leaderboard = new Leaderboard ();
                leaderboard.id = data["leaderboardId"].ValueAsString (string.Empty);
                ReadLeaderboardRecords (leaderboard, data["leaderboard"]);
                leaderboards.Add (leaderboard.id, leaderboard);
            }
        }

        private void ReadLeaderboardRecords(Leaderboard leaderboard, JsonData data) {
            foreach (var item in (IList)data) {
                var entry = item as JsonData;
                var record = new LeaderboardRecord ();
                record.playerId = entry ["playerId"].ValueAsString (string.Empty);
                // A record whose "name" read throws falls back to its "playerName" field.
                try {
                    record.playerName = entry["name"].ValueAsString (string.Empty);
                } catch (Exception) {
                    record.playerName = entry["playerName"].ValueAsString (string.Empty);
                }
                record.pictureUrl = entry ["pictureUrl"].ValueAsString (string.Empty);
                record.score = entry ["score"].ValueAsInt (0);
                record.rank = entry.ValueAsInt ("rank", 0);
                leaderboard.records.Add (record);
                // The record is already added, so Count is its 1-based position. For example, the
                // third record without a rank gets rank 3.
                if (record.rank == 0) {
                    record.rank = leaderboard.records.Count;
                }
            }
        }

    }

}
