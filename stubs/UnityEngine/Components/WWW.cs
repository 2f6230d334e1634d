// Stand-in for Unity's WWW: a file path or file:// url reads the file; any other address fails, as offline.
using System;
using System.IO;

namespace UnityEngine
{
    /// <summary>Done as soon as it is made, so a coroutine that yields it goes on at once.</summary>
    public class WWW
    {
        private Texture2D m_Texture;

        public WWW(string url)
        {
            string path = url.StartsWith("file://", StringComparison.OrdinalIgnoreCase) ? url.Substring(7) : url;
            if (path.Contains("://"))
            {
                error = "Cannot resolve destination host";
            }
            else if (!File.Exists(path))
            {
                error = "Cannot open file: " + path;
            }
            else
            {
                bytes = File.ReadAllBytes(path);
            }
        }

        public string error { get; private set; }
        public byte[] bytes { get; private set; }

        /// <summary>
        /// A texture of the PNG's size (its pixels are not decoded); null when there is no PNG.
        /// </summary>
        public Texture2D texture
        {
            get
            {
                if (m_Texture == null && bytes != null && bytes.Length >= 24 && bytes[0] == 137 && bytes[1] == 80 && bytes[2] == 78 && bytes[3] == 71)
                {
                    m_Texture = new Texture2D(ReadInt(16), ReadInt(20), TextureFormat.RGBA32, false);
                }
                return m_Texture;
            }
        }

        private int ReadInt(int at)
        {
            return (bytes[at] << 24) | (bytes[at + 1] << 16) | (bytes[at + 2] << 8) | bytes[at + 3];
        }
    }
}
