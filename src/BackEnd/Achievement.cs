/*
 * Holds one achievement record built from a JSON object. FromJson fills four text fields, and the
 * id is read from the achievementId key. The hash code and the text form both depend only on id.
 */
using System;

using LitJson;

using IxroMex.Utils;


namespace IxroMex.BackEnd
{
    [Serializable]
    public sealed class Achievement
    {
        public string id;
        public string title;
        public string description;
        public string imageUrl;

        public override int GetHashCode()
        {
            return id.GetHashCode();
        }

        public override string ToString()
        {
            return "Achievement#"+id;
        }

        /// <summary>
        /// Reads the keys achievementId, title, description and imageUrl, and passes each to
        /// JsonHelper with an empty string as its fallback argument.
        /// </summary>
        public static Achievement FromJson(JsonData data)
        {
            return new Achievement() {
                id = JsonHelper.ValueAsString(data["achievementId"], string.Empty),
                title = JsonHelper.ValueAsString(data["title"], string.Empty),
                description = JsonHelper.ValueAsString(data["description"], string.Empty),
                imageUrl = JsonHelper.ValueAsString(data["imageUrl"], string.Empty),
            };
        }
    }
}
