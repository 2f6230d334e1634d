/*
 * Builds the social parts of the home screen and the shop: sign-in, leaderboards, achievements,
 * app invites, friends, messages and item requests. Each popup is built as a prefab under the
 * prefabs holder and reaches the canvas through an opener from OpenerButton, which adds a Button
 * that calls OpenPopup. Some popups hold further openers for their own sub-popups, so those are
 * reached only from inside them. Each list popup gets a content RectTransform and a row template
 * built under prefabs. Format builds the text holders whose format strings the rows fill, and
 * ShowTyped adapts the search popup to an input field's listener.
 */
using IxroMex.Config;
using IxroMex.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>The backend and social parts of the scenes: sign-in, leaderboards, achievements, friends and messages.</summary>
    static partial class Scenes
    {
        /// <summary>
        /// On the home screen: SignIn (shown while offline) signs in again; Leaderboards, Achievements and AppInvite
        /// open their popups. Opening AppInvite captures the app card that TweetApp sends.
        /// </summary>
        static void Social(GameObject canvas, GameObject prefabs)
        {
            // Built directly on the canvas with no popup. The sign-in buttons come from GameData,
            // and Holder is where they are placed.
            var identity = Build.Add<IdentityButton>(canvas, "IdentityButton");
            identity.identityButtonPrefabs = GameData.SignInButtons(prefabs);
            identity.holder = Build.Child(identity.gameObject, "Holder").transform;
            identity.onlineStatus = Build.Add<ChildrenStateSwaper>(identity.gameObject, "Online");

            var leaderboards = OpenerButton<LeaderBoardOpener>(canvas, "Leaderboards", Leaderboards(prefabs));
            // The board's id, title and icon name go on the opener; the popup built by
            // Leaderboards takes none of them.
            leaderboards.leaderboardId = "stars";
            leaderboards.leaderboardTitle = "Top stars";
            leaderboards.leaderboardIcon = "Star";
            OpenerButton<PopupOpener>(canvas, "Achievements", Achievements(prefabs));

            var invite = Build.Popup<AppInvitePopup>(prefabs, "AppInvitePopup");
            // The card is a plain Popup with only a title label. It is built under prefabs, and
            // its opener under the canvas.
            var card = Build.Popup<Popup>(prefabs, "AppCardPopup", false);
            Build.Label(card.gameObject, "Title", "Play with me!");
            // The invite popup keeps the card's opener as its appCardOpener.
            invite.appCardOpener = Build.Opener<AppCardOpener>(canvas, "AppCard", card);
            Build.Button(invite.gameObject, "InviteApp", invite.SendAppInvite);
            Build.Button(invite.gameObject, "TweetApp", invite.SendAppTweet);
            // The listener is added to the AppInvite opener, so each time it opens, the card
            // opener's CreateAppCard runs.
            OpenerButton<PopupOpener>(canvas, "AppInvite", invite).onPopupOpened.AddListener(invite.appCardOpener.CreateAppCard);
        }

        /// <summary>
        /// In the shop: Friends, Messages and AskFriends open their popups. AskFriends' Request asks for a hint; its
        /// answer shows for two seconds.
        /// </summary>
        static void Friends(GameObject canvas, GameObject prefabs)
        {
            var popup = Build.Popup<FriendsPopup>(prefabs, "FriendsPopup");
            // The lambda selects the row's RemoveFriend as its button action; FriendList calls it
            // with the row it builds.
            popup.friendsUI = FriendList(popup.gameObject, prefabs, "Remove", friend => friend.RemoveFriend);
            popup.infoText = Build.Label(popup.gameObject, "Info", "No friends yet");
            var invite = Build.Popup<InviteFriendsPopup>(prefabs, "InviteFriendsPopup");
            Build.Button(invite.gameObject, "Invite", invite.InviteFriends);
            // The invite and search openers sit inside the friends popup, not on the canvas.
            popup.inviteFriendsOpener = Build.Opener<PopupOpener>(popup.gameObject, "InviteOpener", invite);
            popup.searchFriendsOpener = Build.Opener<PopupOpener>(popup.gameObject, "SearchOpener", SearchFriends(prefabs));
            Build.Button(popup.gameObject, "AddFriends", popup.AddFriends);
            OpenerButton<PopupOpener>(canvas, "Friends", popup);

            OpenerButton<PopupOpener>(canvas, "Messages", Messages(prefabs));

            var request = Build.Popup<RequestItemPopup>(prefabs, "RequestItemPopup");
            request.infoText = Build.Label(request.gameObject, "Info");
            request.dismissDelay = 2f;
            // The Request button is built under this group rather than directly under the popup.
            request.buttonGroup = Build.Child(request.gameObject, "Buttons");
            Build.Button(request.buttonGroup, "Request", request.SendRequest);
            OpenerButton<PopupOpener>(canvas, "AskFriends", request);
        }

        /// <summary>The name typed in SearchName shows in the search text; Search needs three letters. It comes filled in.</summary>
        static SearchFriendsPopup SearchFriends(GameObject prefabs)
        {
            var popup = Build.Popup<SearchFriendsPopup>(prefabs, "SearchFriendsPopup");
            // Same list builder as in Friends, but the rows get Add with AddFriend, and the
            // template is a separate AddRow object.
            popup.friendsUI = FriendList(popup.gameObject, prefabs, "Add", friend => friend.AddFriend);
            // A bare Text on its own child; ShowTyped keeps it in step with the input field.
            popup.searchText = Build.Add<Text>(popup.gameObject, "SearchText");
            popup.searchButton = Build.Animated(popup.gameObject, "Search", popup.SearchFriends);
            popup.noResultHolder = Build.Label(popup.gameObject, "NoResult", "No player found").gameObject;
            popup.noResultHolder.SetActive(false);
            var field = Build.Add<InputField>(popup.gameObject, "SearchName");
            // UnityEvent listeners run in the order they are added, so searchText already holds
            // the new text when OnSearchFieldChanged runs.
            field.onValueChanged.AddListener(popup.ShowTyped);
            field.onValueChanged.AddListener(popup.OnSearchFieldChanged);
            // Set after both listeners exist: assigning InputField.text raises onValueChanged, so
            // "Bob" reaches searchText and the popup's handler at once.
            field.text = "Bob";
            return popup;
        }

        /// <summary>The typed text shows in the field's own text, which the popup reads.</summary>
        static void ShowTyped(this SearchFriendsPopup popup, string text)
        {
            popup.searchText.text = text;
        }

        /// <summary>A list of players: each row's button (Add or Remove) is captioned with the player's name.</summary>
        static PlayerFriendsUI FriendList(GameObject parent, GameObject prefabs, string button,
            System.Func<FriendItem, UnityEngine.Events.UnityAction> action)
        {
            var list = Build.Add<PlayerFriendsUI>(parent, "Players");
            list.contentHolder = Build.Add<RectTransform>(list.gameObject, "Content");
            var row = Build.Add<FriendItem>(prefabs, button + "Row");
            // The Name label is built under the button, not the row, so the player's name captions
            // the button. action(row) binds the button to this row's own method.
            row.nameText = Build.Label(Build.Button(row.gameObject, button, action(row)).gameObject, "Name");
            row.avatarLoader = Build.Picture(row.gameObject, "Avatar");
            // Two values: level 5 with 12 missions reads "level 5, 12 missions".
            row.summaryText = Format(row.gameObject, "Summary", "level {0}, {1} missions");
            row.currentDogImage = Build.Add<Image>(row.gameObject, "Dog");
            row.dogBreedConfig = GameData.DogShop();
            // The row built under prefabs is only a template; the list keeps its game object as
            // itemPrefab.
            list.itemPrefab = row.gameObject;
            return list;
        }

        /// <summary>
        /// The inbox: a received item's row has Accept, which opens the received item popup; a friend's request
        /// has Send, which opens the send item popup (Give sends it).
        /// </summary>
        static MessagesPopup Messages(GameObject prefabs)
        {
            // Item names and icons are fetched once and shared by the row templates and the popups
            // below.
            StringsSetting names = GameData.ItemNames();
            SpritesSetting icons = GameData.Sprites();
            var popup = Build.Popup<MessagesPopup>(prefabs, "MessagesPopup");
            popup.totalMessagesCounter = Build.Counter(popup.gameObject, "Total", "{0} messages");
            popup.infoText = Build.Label(popup.gameObject, "Info", "No messages");
            popup.messagesUI = Build.Add<PlayerMessagesUI>(popup.gameObject, "Messages");
            popup.messagesUI.contentHolder = Build.Add<RectTransform>(popup.messagesUI.gameObject, "Content");

            var receive = Build.Popup<ReceiveItemPopup>(prefabs, "ReceiveItemPopup");
            // A friend named Sam reads "Sam sent you".
            receive.friendText = Format(receive.gameObject, "From", "{0} sent you");
            receive.itemIcon = Build.Icon(receive.gameObject, "Item", icons);
            receive.itemCounter = Build.Counter(receive.gameObject, "Amount", "x{0}");
            receive.friendAvatar = Build.Picture(receive.gameObject, "FriendAvatar");
            receive.playerAvatar = Build.Picture(receive.gameObject, "PlayerAvatar");
            // The info line takes two values, first the sender and then the item. The names
            // setting goes to each row as its stringMapping.
            var received = MessageRow<ItemReceivedMessage>(prefabs, "ReceivedRow", names, "{0} sent you {1}");
            received.receiveButton = Build.Animated(received.gameObject, "Accept", received.AcceptItems);
            // Each Accept row template carries its own opener for the receive popup.
            received.receiveItemPopupOpener = Build.Opener<PopupOpener>(received.gameObject, "ReceiveOpener", receive);
            popup.messagesUI.receivedItemPrefab = received.gameObject;

            var send = Build.Popup<SendItemPopup>(prefabs, "SendItemPopup");
            send.friendText = Format(send.gameObject, "Friend", "{0} asks for");
            send.friendItemCounter = Build.Counter(send.gameObject, "Asked", "x{0}");
            send.playerItemCounter = Build.Counter(send.gameObject, "Owned", "you have {0}");
            send.itemIconHolders = new[] { Build.Icon(send.gameObject, "Item", icons) };
            send.infoText = Build.Label(send.gameObject, "Info");
            // The same two-second delay as the request popup.
            send.dismissDelay = 2f;
            send.buttonGroup = Build.Child(send.gameObject, "Buttons");
            // Give is built under the popup's button group.
            Build.Button(send.buttonGroup, "Give", send.SendItems);
            var request = MessageRow<ItemRequestMessage>(prefabs, "RequestRow", names, "{0} asks for {1}");
            request.sendItemPopupOpener = Build.Opener<PopupOpener>(request.gameObject, "SendOpener", send);
            // The Send button is built on the opener's object, not on the row, and calls the row's
            // SendItem.
            Build.Button(request.sendItemPopupOpener.gameObject, "Send", request.SendItem);
            popup.messagesUI.requestItemPrefab = request.gameObject;
            return popup;
        }

        /// <summary>
        /// Builds a message row template of type T under prefabs: its names setting, an avatar, a
        /// headline holding one value and an info line in the given format. Callers add their own
        /// buttons and openers afterwards.
        /// </summary>
        static T MessageRow<T>(GameObject prefabs, string name, StringsSetting names, string info) where T : MessageItem
        {
            var row = Build.Add<T>(prefabs, name);
            row.stringMapping = names;
            row.avatarLoader = Build.Picture(row.gameObject, "Avatar");
            row.headlineText = Format(row.gameObject, "Headline", "{0}");
            row.infoText = Format(row.gameObject, "Info", info);
            return row;
        }

        /// <summary>Both tabs list the records of one board: rank, name, score.</summary>
        static LeaderBoardPopup Leaderboards(GameObject prefabs)
        {
            var popup = Build.Popup<LeaderBoardPopup>(prefabs, "LeaderBoardPopup");
            popup.headingText = Build.Label(popup.gameObject, "Heading");
            popup.infoText = Build.Label(popup.gameObject, "Info");
            popup.iconHolder = Build.Icon(popup.gameObject, "Icon", GameData.Sprites());
            // One row template serves both boards, so both tabs show the same columns.
            var row = Build.Add<LeaderboardItem>(prefabs, "RecordRow");
            row.rankText = Build.Label(row.gameObject, "Rank");
            row.nameText = Build.Label(row.gameObject, "Name");
            row.avatarLoader = Build.Picture(row.gameObject, "Avatar");
            row.scoreText = Build.Label(row.gameObject, "Score");
            popup.globalLeaderboardUI = Board(popup.gameObject, "GlobalBoard", row);
            popup.socialLeaderboardUI = Board(popup.gameObject, "FriendsBoard", row);
            Build.Button(popup.gameObject, "Global", popup.ShowGlobalRanking);
            Build.Button(popup.gameObject, "Social", popup.ShowSocialRanking);
            return popup;
        }

        /// <summary>
        /// Binds a board's content holder and row template. Both boards are built here from the
        /// same row object.
        /// </summary>
        static LeaderBoardUI Board(GameObject parent, string name, LeaderboardItem row)
        {
            var board = Build.Add<LeaderBoardUI>(parent, name);
            board.contentHolder = Build.Add<RectTransform>(board.gameObject, "Content");
            board.itemPrefab = row.gameObject;
            return board;
        }

        /// <summary>A row per backend milestone: title, description and a progress bar.</summary>
        static AchievementsPopup Achievements(GameObject prefabs)
        {
            var popup = Build.Popup<AchievementsPopup>(prefabs, "AchievementsPopup");
            popup.infoText = Build.Label(popup.gameObject, "Info");
            popup.achievementsUI = Build.Add<AchievementsUI>(popup.gameObject, "Achievements");
            popup.achievementsUI.contentHolder = Build.Add<RectTransform>(popup.achievementsUI.gameObject, "Content");
            // The row is built under prefabs as a template, not inside the list's content.
            var row = Build.Add<AchievementItem>(prefabs, "AchievementRow");
            row.titleText = Build.Label(row.gameObject, "Title");
            row.descriptionText = Build.Label(row.gameObject, "Description");
            row.imageLoader = Build.Picture(row.gameObject, "Image");
            row.progressBar = Bar(row.gameObject, "Progress");
            popup.achievementsUI.itemPrefab = row.gameObject;
            return popup;
        }

        /// <summary>
        /// Adds a Text to the holder's own object, stores it as holder.text and sets the format
        /// string; "{0} asks for" with Sam reads "Sam asks for".
        /// </summary>
        static FormatTextHolder Format(GameObject parent, string name, string format)
        {
            var holder = Build.Add<FormatTextHolder>(parent, name);
            holder.textFormat = format;
            holder.text = holder.gameObject.AddComponent<Text>();
            return holder;
        }
    }
}
