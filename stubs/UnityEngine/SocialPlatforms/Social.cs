// Stand-in for Unity's Social API (UnityEngine.Social, UnityEngine.SocialPlatforms): sign-in always succeeds.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface IUserProfile
    {
        string id { get; }
    }

    public interface ILocalUser : IUserProfile
    {
        void Authenticate(Action<bool, string> callback);
    }

    /// <summary>The platform's player: Authenticate succeeds at once with an id made here.</summary>
    internal class LocalUser : ILocalUser
    {
        public string id { get; private set; } = "0";

        public void Authenticate(Action<bool, string> callback)
        {
            id = "G:1000000001";
            callback(true, null);
        }
    }
}

namespace UnityEngine
{
    public static class Social
    {
        private static readonly ILocalUser s_LocalUser = new LocalUser();

        public static ILocalUser localUser { get { return s_LocalUser; } }
    }
}
