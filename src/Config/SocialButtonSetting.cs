/*
 * Editor asset that maps each PlayerProfile.SocialNetwork value to a prefab by the enum member's
 * name, which is then looked up through the inherited GetPrefab.
 */
using UnityEngine;
using IxroMex.BackEnd;

namespace IxroMex.Config
{
    [CreateAssetMenu(fileName = "SocialButtons.asset", menuName = "Social Button Setting")]
    public class SocialButtonSetting : PrefabsSetting
    {
        /// <summary>
        /// Unity calls Reset when the asset is created or reset, so each network name gets its own
        /// entry and only the prefabs need filling in.
        /// </summary>
        void Reset()
        {
            string[] socialNetworks = System.Enum.GetNames(typeof(PlayerProfile.SocialNetwork));

            settings = new Setting[socialNetworks.Length];
            for (int i = 0; i < socialNetworks.Length; i++)
            {
                settings[i].name = socialNetworks[i];
            }
        }

        public GameObject this[PlayerProfile.SocialNetwork network]
        {
            get
            {
                return GetPrefab(network.ToString());
            }
        }
    }
}
