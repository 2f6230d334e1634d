/*
 * Holds a friend's id, name, picture link and summary as serializable fields.
 */
using System;

using LitJson;


namespace IxroMex.BackEnd
{
    [Serializable]
    public sealed class PlayerFriend
    {
        public string id;
        public string name;
        public string pictureUrl;
        public PlayerSummary summary;
    }
}
