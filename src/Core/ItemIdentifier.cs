using System;

namespace IxroMex.Core
{
    /// <summary>
    /// An item's collection (group) and its number in it. Identifiers with the same group and number
    /// are equal. The text form starts with the group, so group patterns match it.
    /// </summary>
    [Serializable]
    public sealed class ItemIdentifier
    {
        public string group;
        public int number;

        public ItemIdentifier(string group, int number)
        {
            this.group = group;
            this.number = number;
        }

        public override bool Equals(object obj)
        {
            ItemIdentifier other = obj as ItemIdentifier;
            return other != null && group == other.group && number == other.number;
        }

        public override int GetHashCode()
        {
            return (group == null ? 0 : group.GetHashCode()) * 397 ^ number;
        }

        public override string ToString()
        {
            return group + "_" + number;
        }
    }
}
