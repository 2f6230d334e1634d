// Stand-in for the ad network that AdsManager talks to: once initialised it has an ad ready for every placement,
// and every ad shown is reported watched to the end.
using System;
using System.Collections.Generic;

namespace Ads
{
    public static class AdNetwork
    {
        /// <summary>The placements shown, in order.</summary>
        public static readonly List<string> Shown = new List<string>();

        private static bool initialized;

        public static void Initialize()
        {
            initialized = true;
        }

        public static bool IsReady(string placement)
        {
            return initialized;
        }

        /// <summary>Shows the ad at once; onClosed gets true, for watched to the end.</summary>
        public static void Show(string placement, Action<bool> onClosed)
        {
            Shown.Add(placement);
            onClosed(true);
        }
    }
}
