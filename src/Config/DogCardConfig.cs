/*
 * Looks up dog card and unlock-level settings and keeps downloaded card images on disk. The
 * indexer compares normalized ids, while GetUnlockLevel needs an exact level string. Both return
 * null when nothing matches. GetImageUrl returns a file URL to the cached copy when it exists,
 * otherwise the given URL. CacheImage writes a texture there as PNG.
 */
using System;
using System.IO;
using IxroMex.Utils;
using UnityEngine;

namespace IxroMex.Config
{
	[CreateAssetMenu(fileName = "DogCardConfig.asset", menuName = "Dog Cards Config")]
	public class DogCardConfig : ScriptableObject
	{
		public DogCard[] cardSettings;
		public UnlockLevel[] unlockConfig;
		public string localDirectory = "AllDogs";

		public DogCard this[string id]
		{
			get
			{
				id = ConvertHelper.NormalizeId(id);
				foreach (DogCard setting in cardSettings)
					if (ConvertHelper.NormalizeId(setting.id) == id)
						return setting;
				return null;
			}
		}

		public UnlockLevel GetUnlockLevel(string level)
		{
			foreach (UnlockLevel setting in unlockConfig)
				if (setting.level == level)
					return setting;
			return null;
		}

		public string GetImageUrl(string url)
		{
			string cachePath = LocalCachePath(url);
			if (File.Exists(cachePath))
				return "file://" + cachePath;
			else
				return url;
		}

		public void CacheImage(string url, Texture2D texture)
		{
			string cachePath = LocalCachePath(url);
			
			byte[] imageData = texture.EncodeToPNG();

			File.WriteAllBytes (cachePath, imageData);
		}

		private string LocalCachePath(string url)
		{
			// Building the path also creates the cache directory, even when it is called only to
			// check for a file.
			string localDir = Application.persistentDataPath + "/" + localDirectory;
			if (!Directory.Exists(localDir))
				Directory.CreateDirectory(localDir);

			// The file name comes from the last path segment with any query cut off:
			// "pics/card.png?x=1" becomes localDir + "/card.png".
			int index = url.LastIndexOf('/');
			string localFilePath = localDir + url.Substring(index);
			index = localFilePath.LastIndexOf('?');
			if (index > 0)
				localFilePath = localFilePath.Remove(index);

			return localFilePath;
		}

#region Internal Classes

		[Serializable]
		public sealed class DogCard
		{
			public string id;
			public string breed;
			public Sprite thumbnail;
			public string pictureUrl;
			public string unlockLevel;
		}

		[Serializable]
		public sealed class UnlockLevel
		{
			public string level;
			public LevelConfig config;
			public Stage playingStage;
		}
#endregion
	}
}
