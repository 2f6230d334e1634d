// Stand-in for the app store that IAPManager talks to: nothing is paid, so every purchase fails, unless a test
// sets Approve.
using System;
using System.Collections.Generic;

namespace Store
{
    public static class AppStore
    {
        /// <summary>When set, purchases are paid and succeed. Only a test sets it.</summary>
        public static bool Approve;

        /// <summary>The product ids asked for, in order.</summary>
        public static readonly List<string> Purchases = new List<string>();

        /// <summary>Answers at once; onResult gets true when the purchase was paid.</summary>
        public static void Purchase(string productId, Action<bool> onResult)
        {
            Purchases.Add(productId);
            onResult(Approve);
        }
    }
}
