// Stand-in for the Facebook SDK for Unity (Facebook.Unity.FB): init and login always succeed with an id and a token made here.
using System.Collections.Generic;

namespace Facebook.Unity
{
    public delegate void InitDelegate();

    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public static class FB
    {
        private const string StandInUserId = "100000000000001";
        private static int loginCount;

        public static bool IsInitialized { get; private set; }

        public static bool IsLoggedIn { get; private set; }

        public static void Init(InitDelegate onInitComplete)
        {
            IsInitialized = true;
            if (onInitComplete != null)
            {
                onInitComplete();
            }
        }

        public static void ActivateApp()
        {
        }

        /// <summary>
        /// Unlike the SDK, no login dialog shows and the permissions are ignored: every login
        /// succeeds at once with the same user id.
        /// </summary>
        public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            loginCount++;
            IsLoggedIn = true;
            AccessToken.CurrentAccessToken = new AccessToken("fb_sdk_token_" + loginCount, StandInUserId);
            if (callback != null)
            {
                callback(new LoginResult("{\"user_id\":\"" + StandInUserId + "\"}", null));
            }
        }

        public static void LogOut()
        {
            IsLoggedIn = false;
            AccessToken.CurrentAccessToken = null;
        }
    }
}
