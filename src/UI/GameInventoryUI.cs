using UnityEngine;
using UnityEngine.Events;
using Gamelogic.Extensions;
using IxroMex.BackEnd;
using IxroMex.Graphics;

namespace IxroMex.UI {
    public class GameInventoryUI : PlayerInventoryUI {

        // Start is called before the first frame update
        protected override void Start() {
            // Only forwards to the base class.
            base.Start();
        }

        protected override void OnDisable() {
            base.OnDisable();
        }
    }
}
