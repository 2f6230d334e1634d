/*
 * Editor asset that gives each Stage value a prefab and a tile background look. The indexer finds
 * an entry by comparing it with the stage's enum name.
 */
using System;
using UnityEngine;
using IxroMex.Core;

namespace IxroMex.Config
{
    [CreateAssetMenu(fileName = "StageSetting.asset", menuName = "Stages Setting")]
    public class StageSetting: ScriptableObject 
    {
        [Serializable]
        public struct Background
        {
            public Color[] tileColors;
            public bool overrideTileAlpha;
            public Sprite blockBackground;
            public Sprite hollowBackground;
        }

        [Serializable]
        public struct Setting
        {
            public string stage;
            public GameObject stagePrefab;
            public Background tileBackground;
        }

        public Setting[] settings;

        public float globalTileAlpha;

        /// <summary>
        /// Creates one entry per Stage member, in enum order, and gives each a two-element tile
        /// colour array to fill in the inspector.
        /// </summary>
        void Reset()
        {
            string[] stages = Enum.GetNames(typeof(Stage));

            settings = new Setting[stages.Length];
            for (int i = 0; i < stages.Length; i++)
            {
                settings[i].stage = stages[i];
                settings[i].tileBackground.tileColors = new Color[2];
            }
        }

        public Setting this[Stage stage]
        {
            get
            {
                string name = stage.ToString();
                foreach (Setting setting in settings)
                {
                    if (setting.stage == name)
                        return setting;
                }
                // An unknown stage falls back to the first entry instead of failing, so a missing
                // or renamed entry quietly gets the first entry's settings.
                return settings[0];
            }
        }
    }
}
