using Ricimi;
using UnityEngine;
using UnityEngine.UI;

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
            var home = Build.Add<SceneTransition>(canvas, "Home");
            home.scene = "HomeScene";
            home.gameObject.AddComponent<Button>().onClick.AddListener(home.PerformTransition);
            Shops(canvas, prefabs);
            DogShop(canvas, prefabs);
            Friends(canvas, prefabs);
            Build.Wake();
        }
    }
}
