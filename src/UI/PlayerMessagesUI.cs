using IxroMex.BackEnd;
using UnityEngine;

namespace IxroMex.UI
{
    /// <summary>
    /// The message list. Received items get their own row (ItemReceivedMessage), since that row
    /// reads the sender; requests use the request row.
    /// </summary>
    public class PlayerMessagesUI : ListUI<PlayerMessage>
    {
        public GameObject receivedItemPrefab;
        public GameObject requestItemPrefab;

        protected override void PrepareItemPrefab(PlayerMessage item)
        {
            itemPrefab = item.sender != null ? receivedItemPrefab : requestItemPrefab;
        }
    }
}
