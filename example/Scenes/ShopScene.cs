using UnityEngine;

namespace Example
{
    static partial class Scenes
    {
        /// <summary>The shop: the power-item, pack and dog shops, friends and messages, and a way home.</summary>
        public static void Shop()
        {
            GameObject canvas = Build.Canvas();
            GameObject prefabs = Build.Holder(null);
            Common();
            SceneButton(canvas, "Home", "HomeScene");
            Shops(canvas, prefabs);
            DogShop(canvas, prefabs);
            Friends(canvas, prefabs);
            Build.Wake();
        }
    }
}
