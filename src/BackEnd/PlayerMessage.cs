/*
 * Holds one player message built by ParseJson from a brainCloud entity JSON object. The top-level
 * entityId and updatedAt are read outside the try block, so a failure there is not caught here.
 * Item, quantity and sender come from the nested data object inside the try, so an error there is
 * logged and the message is still returned with the fields read so far.
 */
using LitJson;
using System;
using UnityEngine;
using IxroMex.Utils;

namespace IxroMex.BackEnd
{
    [Serializable]
    public sealed class PlayerMessage
    {
        public string entityId;
        public PlayerFriend recipient;
        public PlayerFriend sender;
        public string itemType;
        public int itemQuantity;
        public long updatedAt;
        public bool synched;
        public bool deleted; //used locally

        /// <summary>
        /// A message counts as a friend request only when recipient is set. ParseJson never sets
        /// recipient, so a parsed message is not a friend request until other code fills it in.
        /// </summary>
        public bool IsFriendRequest { get { return recipient != null; } }

        public static PlayerMessage ParseJson(JsonData entity)
        {
            PlayerMessage message = new PlayerMessage();
            message.entityId = JsonHelper.ValueAsString(entity["entityId"], string.Empty);
            message.updatedAt = JsonHelper.ValueAsLong(entity["updatedAt"], 0);
            try
            {
                JsonData data = entity["data"];
                message.itemType = JsonHelper.ValueAsString(data["item"], string.Empty);
                message.itemQuantity = JsonHelper.ValueAsInt(data["quantity"], 0);

                JsonData sender = JsonHelper.ValueAsJson(data, "sender");
                if (sender != null)
                {
                    message.sender = new PlayerFriend();
                    message.sender.id = JsonHelper.ValueAsString(sender["playerId"], string.Empty);
                    message.sender.name = JsonHelper.ValueAsString(sender["playerName"], string.Empty);
                    message.sender.pictureUrl = JsonHelper.ValueAsString(sender["pictureUrl"], string.Empty);
                }
            }
            catch (Exception e) { Debug.Log("PlayerMessage ParseJson error: " + e.Message); }
            return message;
        }
    }
}
