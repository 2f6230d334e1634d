/*
 * Editor asset that holds named sprite arrays. GetSprites scans the entries in order and returns
 * the first array whose name matches exactly.
 */
using System;
using UnityEngine;
using IxroMex.Core;

namespace IxroMex.Config
{
    [CreateAssetMenu(fileName = "SpritesSetting.asset", menuName = "Sprites Setting")]
    public class SpritesSetting: ScriptableObject
    {
        [Serializable]
        public struct Setting
        {
            public string name;
            public Sprite[] sprites;
        }

        public Setting[] settings;

        public Sprite[] GetSprites(string name)
        {
            foreach (Setting setting in settings)
            {
                if (setting.name == name)
                    return setting.sprites;
            }

            // A name with no entry yields null, so callers check for null before indexing the
            // result.
            return null;
        }
    }
}
