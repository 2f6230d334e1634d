/*
 * Editor asset that maps string keys to singular and plural display text, with shared defaults for
 * keys that are not listed. Two context-menu commands add placeholder entries built from the
 * ItemType and Stage enum names.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using IxroMex.Core;

namespace IxroMex.Config
{
    [CreateAssetMenu(fileName = "StringsSetting.asset", menuName = "Strings Setting")]
    public class StringsSetting: ScriptableObject 
    {

        [Serializable]
        public struct Setting
        {
            public string key;
            public string value;
            public string valueInPlural;
        }

        public List<Setting> mapping;
        public string defaultValue;
        public string defaultPlural;

        /// <summary>
        /// Linear scan where the first match wins: if a key is listed twice, the earlier entry's
        /// text is returned. An unlisted key gets defaultPlural or defaultValue, chosen by the same
        /// plural flag.
        /// </summary>
        public string GetValue(string key, bool plural)
        {
            foreach (Setting setting in mapping)
            {
                if (setting.key == key)
                    return plural? setting.valueInPlural: setting.value;
            }

            return plural ? defaultPlural : defaultValue;
        }

        /// <summary>
        /// Appends without checking for existing keys, so running it twice doubles the entries and
        /// GetValue then reads only the first copy. Each placeholder puts the enum name in all
        /// three fields.
        /// </summary>
        [ContextMenu("AddItemTypes")]
        void AddItemTypes()
        {
            string[] names = Enum.GetNames(typeof(ItemType));

            if (mapping == null)
                mapping = new List<Setting>();

            for( int i = 0; i < names.Length; i++)
            {
                Setting setting;
                setting = new Setting();
                setting.key = names[i].ToString();
                setting.value = setting.key;
                setting.valueInPlural = setting.key;
                mapping.Add(setting);
            }
        }

        /// <summary>
        /// Seeds entries the same way as AddItemTypes but from Stage names, and appends them after
        /// whatever mapping already holds.
        /// </summary>
        [ContextMenu("AddStages")]
        void AddStages()
        {
            string[] names = Enum.GetNames(typeof(Stage));

            if (mapping == null)
                mapping = new List<Setting>();

            for (int i = 0; i < names.Length; i++)
            {
                Setting setting;
                setting = new Setting();
                setting.key = names[i].ToString();
                setting.value = setting.key;
                setting.valueInPlural = setting.key;
                mapping.Add(setting);
            }
        }


    }
}
