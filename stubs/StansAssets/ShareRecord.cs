// Stand-in helper for Stan's Assets: one post or share that a stand-in service was asked for (not a type of the pack).
using UnityEngine;

namespace SA.Common.Models
{
    public sealed class ShareRecord
    {
        /// <summary>The method that was called, e.g. "FeedShare", "Post", "TwitterShare".</summary>
        public string Method;

        /// <summary>The string arguments of the call, in order.</summary>
        public string[] Texts;

        /// <summary>The image passed with the call, or null.</summary>
        public Texture2D Texture;

        public ShareRecord(string method, string[] texts, Texture2D texture)
        {
            Method = method;
            Texts = texts;
            Texture = texture;
        }
    }
}
