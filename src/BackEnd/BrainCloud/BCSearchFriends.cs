/*
 * Wraps the brainCloud friend search that finds users whose name contains searchText, asking for
 * at most maxResults matches (50 unless given); the reply goes to the base class success and
 * failure handlers.
 */
using BrainCloud;

namespace IxroMex.BackEnd.BrainCloud
{
    public class BCSearchFriends : BCApiBase
    {
        private string searchText;
        private int maxResults;

        public BCSearchFriends(string searchText, int maxResults=50) : base("FindUsersBySubstrName")
        {
            this.searchText = searchText;
            this.maxResults = maxResults;
        }

        public override void Execute()
        {
            BrainCloudClient.Instance.FriendService.FindUsersBySubstrName(searchText, maxResults, OnApiSuccess, OnApiFailure);
        }
    }
}
