// Stand-in for PaperPlaneTools' rate box (RateBox, RateBoxPrefabScript): it shows nothing and records what it is asked.
using System.Collections.Generic;
using UnityEngine;

namespace PaperPlaneTools
{
    public class RateBox
    {
        private static RateBox instance;

        public static RateBox Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new RateBox();
                }
                return instance;
            }
        }

        /// <summary>Every request, in order: "Show" or "ForceShow".</summary>
        public readonly List<string> Requests = new List<string>();

        /// <summary>
        /// Show checks no display conditions in this stub; the library's Show appears only when its
        /// rules allow, while ForceShow ignores them.
        /// </summary>
        public void Show()
        {
            Requests.Add("Show");
        }

        public void ForceShow()
        {
            Requests.Add("ForceShow");
        }

        public static string GetStoreUrl(string appStoreAppId, string playMarketAppBundleId)
        {
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                return "https://itunes.apple.com/app/id" + appStoreAppId;
            }
            return "https://play.google.com/store/apps/details?id=" + playMarketAppBundleId;
        }
    }

    public class RateBoxPrefabScript : MonoBehaviour
    {
        public string appStoreAppId;
        public string playMarketAppBundleId;
    }
}
