/*
 * Asset data listing dialog subtitles, each with a headline, a content prefab, and duration and
 * delay values.
 */
using System;
using UnityEngine;
using IxroMex.AnimationScripts;

namespace IxroMex.Config
{
	[CreateAssetMenu(fileName="DogDialog.asset", menuName="Dog Dialog Setting")]
    public class DogDialog : ScriptableObject {
        public SubTitle[] subtitles;

        [Serializable]
        public class SubTitle {
            public string headline;

            public GameObject contentPrefab;

            public float duration;

            public float delay;
        }
    }
}
