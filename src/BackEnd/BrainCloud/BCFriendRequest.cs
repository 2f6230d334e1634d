/*
 * Adds or removes brainCloud friends for a list of profile ids, chosen by the constructor flag,
 * which also picks AddFriends or RemoveFriends as the logged name. The ids are copied into a
 * private list at construction, so later changes to the caller's collection don't alter the
 * request.
 */
using System.Collections.Generic;
using BrainCloud;

namespace IxroMex.BackEnd.BrainCloud
{
    public class BCFriendRequest : BCApiBase
    {
        private bool addingRequest;
        private List<string> playerIds = new List<string>();

        public BCFriendRequest(bool adding, ICollection<string> profileIds) : base(adding ? "AddFriends" : "RemoveFriends")
        {
            addingRequest = adding;
            playerIds.AddRange(profileIds);
        }

        public override void Execute()
        {
            if (addingRequest)
            {
                BrainCloudClient.Instance.FriendService.AddFriends(playerIds.ToArray(), OnApiSuccess, OnApiFailure);
            }
            else
            {
                BrainCloudClient.Instance.FriendService.RemoveFriends(playerIds.ToArray(), OnApiSuccess, OnApiFailure);
            }
        }
    }
}
