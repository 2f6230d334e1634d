// Stand-in for the brainCloud game server: records every call and answers it one frame later, with a player
// record for authentication and a queued (else empty) response for anything else.
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Nodes;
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

        private static readonly Dictionary<string, Queue<string>> queued = new Dictionary<string, Queue<string>>();
        private static readonly List<KeyValuePair<int, Action>> pending = new List<KeyValuePair<int, Action>>();
        private static int lastId;

        /// <summary>
        /// Queues the whole response, e.g. {"status":200,"data":{...}}, for the next call of the operation (for
        /// RunScript: of the script name). A status other than 200 goes to the failure callback with its
        /// "reason_code".
        /// </summary>
        public static void Queue(string operation, string json)
        {
            if (!queued.ContainsKey(operation))
                queued[operation] = new Queue<string>();
            queued[operation].Enqueue(json);
        }

        /// <summary>Forgets calls, players, queued and pending answers, and goes online.</summary>
        public static void Reset()
        {
            Calls.Clear();
            Players.Clear();
            queued.Clear();
            pending.Clear();
            Offline = false;
            lastId = 0;
        }

        internal static string NewId(string prefix)
        {
            return prefix + "-" + ++lastId;
        }

        internal static void Call(string operation, SuccessCallback success, FailureCallback failure, object cbObject, params object[] parameters)
        {
            string key = operation == "RunScript" ? (string)parameters[1] : operation;
            Answer(operation, parameters, () =>
            {
                Queue<string> responses;
                if (queued.TryGetValue(key, out responses) && responses.Count > 0)
                    return responses.Dequeue();
                return operation == "RunScript" ? EmptyScriptResponse : EmptyResponse;
            }, success, failure, cbObject);
        }

        /// <summary>Answers with the player kept for the identity, made with a new profile id at its first sign-in.</summary>
        internal static void Authenticate(string operation, string identity, SuccessCallback success, FailureCallback failure, object cbObject, params object[] parameters)
        {
            Answer(operation, parameters, () =>
            {
                BrainCloudPlayer player;
                if (!Players.TryGetValue(identity, out player))
                    Players[identity] = player = new BrainCloudPlayer { profileId = NewId("profile") };
                var currency = new Dictionary<string, object>();
                foreach (KeyValuePair<string, int> balance in player.currency)
                    currency[balance.Key] = new { balance = balance.Value };
                return JsonSerializer.Serialize(new { status = 200, data = new { player.profileId, player.playerName,
                    player.pictureUrl, player.experienceLevel, player.experiencePoints, player.statistics, currency } });
            }, success, failure, cbObject);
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
