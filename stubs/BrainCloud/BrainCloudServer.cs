// Stand-in for the brainCloud game server: records every call and answers it one frame later. It keeps its players
// in a file in the save folder: authentication answers with the identity's record, "SyncPlayerState" applies the
// changes sent to the signed-in record, "SocialConnect" links the network's id to it, and the milestones given to it
// complete once the record's statistics reach their thresholds. Anything else answers with the responses given to it
// (the last one again once the newer ones are used up), else an empty success.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;
using UnityEngine;

namespace BrainCloud
{
    /// <summary>One call the client made: the operation and its parameters by name.</summary>
    public class BrainCloudCall
    {
        public string operation;
        public Dictionary<string, object> parameters = new Dictionary<string, object>();
    }

    /// <summary>A player the server keeps; authentication answers with it.</summary>
    public class BrainCloudPlayer
    {
        public string profileId;
        public string playerName = "";
        public string pictureUrl = "";
        public int experienceLevel = 1;
        public int experiencePoints;
        public Dictionary<string, float> statistics = new Dictionary<string, float>();
        public Dictionary<string, int> currency = new Dictionary<string, int> { { "BasicCoin", 0 }, { "Diamond", 0 } };

        public BrainCloudPlayer()
        {
            string names = "stars playedTime completeMissions oneStarMissions twoStarsMissions threeStarsMissions "
                + "collectedCandy collectedBadges usedHints usedShuffles usedTenSeconds hints shuffles tenseconds";
            foreach (string name in names.Split(' '))
                statistics[name] = 0f;
        }
    }

    public static class BrainCloudServer
    {
        private const string EmptyResponse = "{\"status\":200,\"data\":{}}";
        private const string EmptyScriptResponse = "{\"status\":200,\"data\":{\"response\":{\"scriptSuccess\":true,\"scriptReturn\":{}}}}";
        private const string NoNetworkResponse = "{\"status\":900,\"reason_code\":90001,\"status_message\":\"Network error\"}";

        /// <summary>Every call the client made, in order.</summary>
        public static readonly List<BrainCloudCall> Calls = new List<BrainCloudCall>();

        /// <summary>Players by identity: "Anonymous:id", "Facebook:id", "Twitter:id" or "GameCenter:id".</summary>
        public static readonly Dictionary<string, BrainCloudPlayer> Players = new Dictionary<string, BrainCloudPlayer>();

        /// <summary>When set, every call fails as with no network (status 900, reason code 90001).</summary>
        public static bool Offline;

        /// <summary>The achievements and milestones, the "data" that ReadAllGamification answers with.</summary>
        public static string Gamification = "{}";

        private static readonly Dictionary<string, Queue<string>> queued = new Dictionary<string, Queue<string>>();
        private static readonly List<KeyValuePair<int, Action>> pending = new List<KeyValuePair<int, Action>>();
        private static readonly JsonSerializerOptions fileOptions = new JsonSerializerOptions { IncludeFields = true, ReferenceHandler = ReferenceHandler.Preserve };
        private static int lastId;
        private static bool loaded;
        private static BrainCloudPlayer signedIn;

        /// <summary>What the server's file holds; a linked identity refers to the same player.</summary>
        private class Saved
        {
            public int lastId;
            public Dictionary<string, BrainCloudPlayer> players;
        }

        private static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "BrainCloudServer.json"); }
        }

        /// <summary>
        /// Queues the whole response, e.g. {"status":200,"data":{...}}, for the next call of the operation (for
        /// RunScript: of the script name); the last one answers every call after it. A status other than 200 goes
        /// to the failure callback with its "reason_code".
        /// </summary>
        public static void Queue(string operation, string json)
        {
            if (!queued.ContainsKey(operation))
                queued[operation] = new Queue<string>();
            queued[operation].Enqueue(json);
        }

        /// <summary>
        /// Forgets calls, players, milestones, queued and pending answers, and goes online, as a new start of the
        /// server: its players are read again from the file of the save folder at the next call.
        /// </summary>
        public static void Reset()
        {
            Calls.Clear();
            Players.Clear();
            queued.Clear();
            pending.Clear();
            Offline = false;
            Gamification = "{}";
            lastId = 0;
            loaded = false;
            signedIn = null;
        }

        internal static string NewId(string prefix)
        {
            Load();
            return prefix + "-" + ++lastId;
        }

        internal static void Call(string operation, SuccessCallback success, FailureCallback failure, object cbObject, params object[] parameters)
        {
            string key = operation == "RunScript" ? (string)parameters[1] : operation;
            Answer(operation, parameters, () =>
            {
                switch (key)
                {
                    case "SyncPlayerState":
                        return Sync(JsonNode.Parse((string)parameters[3]));
                    case "SocialConnect":
                        return Connect(JsonNode.Parse((string)parameters[3]));
                    case "ReadAllGamification":
                        return "{\"status\":200,\"data\":" + Gamification + "}";
                    case "ReadCompletedMilestones":
                        return CompletedMilestones();
                }
                Queue<string> responses;
                if (queued.TryGetValue(key, out responses))
                    return responses.Count > 1 ? responses.Dequeue() : responses.Peek();
                return operation == "RunScript" ? EmptyScriptResponse : EmptyResponse;
            }, success, failure, cbObject);
        }

        /// <summary>
        /// Answers with the player kept for the identity, made with a new profile id at its first sign-in, who is then
        /// the signed-in player.
        /// </summary>
        internal static void Authenticate(string operation, string identity, SuccessCallback success, FailureCallback failure, object cbObject, params object[] parameters)
        {
            Answer(operation, parameters, () =>
            {
                BrainCloudPlayer player;
                if (!Players.TryGetValue(identity, out player))
                {
                    Players[identity] = player = new BrainCloudPlayer { profileId = NewId("profile") };
                    Save();
                }
                signedIn = player;
                var currency = new Dictionary<string, object>();
                foreach (KeyValuePair<string, int> balance in player.currency)
                    currency[balance.Key] = new { balance = balance.Value };
                return JsonSerializer.Serialize(new { status = 200, data = new { player.profileId, player.playerName,
                    player.pictureUrl, player.experienceLevel, player.experiencePoints, player.statistics, currency } });
            }, success, failure, cbObject);
        }

        /// <summary>The experience as sent; the changes of statistics and currency are added to the signed-in player's.</summary>
        private static string Sync(JsonNode changes)
        {
            signedIn.experienceLevel = (int)changes["experienceLevel"];
            signedIn.experiencePoints = (int)changes["experiencePoints"];
            foreach (KeyValuePair<string, JsonNode> change in changes["statistics"].AsObject())
                signedIn.statistics[change.Key] = signedIn.statistics.GetValueOrDefault(change.Key) + (float)change.Value;
            foreach (KeyValuePair<string, JsonNode> change in changes["currency"].AsObject())
                signedIn.currency[change.Key] = signedIn.currency.GetValueOrDefault(change.Key) + (int)change.Value;
            Save();
            return EmptyScriptResponse;
        }

        /// <summary>Links the network's id to the signed-in player and answers with the player's profile.</summary>
        private static string Connect(JsonNode connection)
        {
            Players[(string)connection["authenticationType"] + ":" + (string)connection["externalId"]] = signedIn;
            Save();
            return JsonSerializer.Serialize(new { status = 200, data = new { response = new { scriptSuccess = true,
                scriptReturn = new { signedIn.profileId, signedIn.playerName, signedIn.pictureUrl } } } });
        }

        /// <summary>The milestones whose statistic thresholds the signed-in player meets, each "SATISFIED".</summary>
        private static string CompletedMilestones()
        {
            var completed = new JsonArray();
            JsonArray milestones = JsonNode.Parse(Gamification)["milestones"]?.AsArray() ?? new JsonArray();
            foreach (JsonNode milestone in milestones)
            {
                JsonObject thresholds = milestone["thresholds"]?["playerStatistics"]?["statistics"]?.AsObject() ?? new JsonObject();
                if (thresholds.All(threshold => signedIn.statistics.GetValueOrDefault(threshold.Key) >= (float)threshold.Value))
                {
                    JsonNode satisfied = milestone.DeepClone();
                    satisfied["status"] = "SATISFIED";
                    completed.Add(satisfied);
                }
            }
            return new JsonObject { ["status"] = 200, ["data"] = new JsonObject { ["milestones"] = completed } }.ToJsonString();
        }

        /// <summary>Reads the players of the save folder's file once after a reset.</summary>
        private static void Load()
        {
            if (loaded)
                return;
            loaded = true;
            if (!File.Exists(FilePath))
                return;
            Saved saved = JsonSerializer.Deserialize<Saved>(File.ReadAllText(FilePath), fileOptions);
            lastId = saved.lastId;
            foreach (KeyValuePair<string, BrainCloudPlayer> player in saved.players)
                Players[player.Key] = player.Value;
        }

        private static void Save()
        {
            File.WriteAllText(FilePath, JsonSerializer.Serialize(new Saved { lastId = lastId, players = Players }, fileOptions));
        }

        /// <summary>Delivers the answers due by this frame (an exception in one callback does not stop the others);
        /// answers to calls made meanwhile wait for the next frame.</summary>
        internal static void Deliver()
        {
            List<KeyValuePair<int, Action>> due = pending.FindAll(answer => answer.Key <= Time.frameCount);
            pending.RemoveAll(answer => answer.Key <= Time.frameCount);
            foreach (KeyValuePair<int, Action> answer in due)
                Host.Guard(answer.Value);
        }

        private static void Answer(string operation, object[] parameters, Func<string> respond, SuccessCallback success, FailureCallback failure, object cbObject)
        {
            Load();
            var call = new BrainCloudCall { operation = operation };
            for (int i = 0; i < parameters.Length; i += 2)
                call.parameters[(string)parameters[i]] = parameters[i + 1];
            Calls.Add(call);

            string json = Offline ? NoNetworkResponse : respond();
            JsonNode response = JsonNode.Parse(json);
            int status = (int)response["status"];
            Action answer;
            if (status == 200)
            {
                answer = () => { if (success != null) success(json, cbObject); };
            }
            else
            {
                int reasonCode = (int)response["reason_code"];
                answer = () => { if (failure != null) failure(status, reasonCode, json, cbObject); };
            }
            pending.Add(new KeyValuePair<int, Action>(Time.frameCount + 1, answer));
            BrainCloudWrapper.GetInstance();
        }
    }
}
