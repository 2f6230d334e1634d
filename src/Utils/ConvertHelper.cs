using System.Text;

namespace IxroMex.Utils
{
    /// <summary>
    /// Turns display text into a comparable id.
    /// </summary>
    public static class ConvertHelper
    {
        /// <summary>
        /// Keeps only letters and digits, lower-cased: "Golden Retriever" and "golden_retriever" both
        /// give "goldenretriever". Throws on null.
        /// </summary>
        public static string NormalizeId(this string id)
        {
            StringBuilder result = new StringBuilder(id.Length);
            foreach (char c in id)
            {
                if (char.IsLetterOrDigit(c))
                {
                    result.Append(char.ToLowerInvariant(c));
                }
            }
            return result.ToString();
        }
    }
}
