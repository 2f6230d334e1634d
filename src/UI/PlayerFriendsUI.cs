using IxroMex.BackEnd;

namespace IxroMex.UI
{
    /// <summary>
    /// The friend list; its rows are FriendItem.
    /// </summary>
    public class PlayerFriendsUI : ListUI<PlayerFriend>
    {
    }
}
