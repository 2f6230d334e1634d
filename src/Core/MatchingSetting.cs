/*
 * Tests a text against one pattern: Match first maps a null search or text to empty, then picks
 * the comparison by type, and Any ignores both strings.
 */
using System;

namespace IxroMex.Core
{
    /// <summary>
    /// A name pattern: the text is compared with searchText as the type says, ordinally. An empty
    /// searchText is never an error. Settings with the same type and text are equal.
    /// </summary>
    [Serializable]
    public class MatchingSetting
    {
        public enum Type
        {
            Exact,
            StartsWith,
            EndsWith,
            Contains,
            Any
        }

        public Type type;
        public string searchText;

        public MatchingSetting(Type type, string searchText)
        {
            this.type = type;
            this.searchText = searchText;
        }

        public bool Match(string text)
        {
            // With a null searchText, StartsWith, EndsWith and Contains match every text, and
            // Exact matches only a null or empty text.
            string search = searchText ?? string.Empty;
            text = text ?? string.Empty;
            switch (type)
            {
                case Type.StartsWith:
                    return text.StartsWith(search, StringComparison.Ordinal);
                case Type.EndsWith:
                    return text.EndsWith(search, StringComparison.Ordinal);
                case Type.Contains:
                    // string.Contains compares ordinally, like the two cases above; for example
                    // Contains 'ea' matches 'beach'.
                    return text.Contains(search);
                case Type.Any:
                    return true;
                // Exact and any value outside the enum land here.
                default:
                    return text == search;
            }
        }

        public override bool Equals(object obj)
        {
            MatchingSetting other = obj as MatchingSetting;
            // Compares searchText as stored, so null and empty differ here though Match treats
            // them alike.
            return other != null && type == other.type && searchText == other.searchText;
        }

        public override int GetHashCode()
        {
            return (searchText == null ? 0 : searchText.GetHashCode()) * 397 ^ (int)type;
        }

        public override string ToString()
        {
            return type + " '" + searchText + "'";
        }
    }
}
