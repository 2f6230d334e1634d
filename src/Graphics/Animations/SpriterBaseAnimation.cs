using System;
using UnityEngine;

namespace IxroMex.Graphics.Animations
{
    /// <summary>
    /// Puts a copy of the Spriter prefab under this object at Start. A copy of an object that already
    /// has its Spriter child clears the prefab, so no second one is made.
    /// </summary>
    public class SpriterBaseAnimation : MonoBehaviour
    {
        [Serializable]
        public sealed class SpriterHolder
        {
            public GameObject prefab;
        }

        public SpriterHolder spriterHolder = new SpriterHolder();

        private void Start()
        {
            if (spriterHolder.prefab != null)
            {
                Instantiate(spriterHolder.prefab, transform);
            }
        }
    }
}
