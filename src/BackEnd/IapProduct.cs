/*
 * Describes a purchasable product by its id and the item types and amounts it grants.
 */
using System;

using IxroMex.Config;
using IxroMex.Core;


namespace IxroMex.BackEnd
{
    [Serializable]
    public class IapProduct
    {
        [Serializable]
        public struct ItemSetting
        {
            public ItemType itemType;
            public int amount;
        }

        public string id;
        public ItemSetting[] items;
    }
}
