namespace IxroMex.UI
{
    /// <summary>
    /// A request row. Only a friend's request can be answered, by sending the item through the send
    /// item popup.
    /// </summary>
    public class ItemRequestMessage : MessageItem
    {
        public PopupOpener sendItemPopupOpener;

        protected override void ShowItem()
        {
            base.ShowItem();

            sendItemPopupOpener.gameObject.SetActive(item.IsFriendRequest);
        }

        public void SendItem()
        {
            SendItemPopup popup = sendItemPopupOpener.OpenPopup<SendItemPopup>();
            popup.ShowRequest(item);
        }
    }
}
