/*
 * Shows an item's stock count and, unless noUseButton is set, enables the use button only when
 * stock is above zero.
 */
using UnityEngine;
using IxroMex.Graphics;


namespace IxroMex.UI {

    public class ItemStockButton : MonoBehaviour {

        public bool noUseButton;
        public AnimationTrigger stockUpdateAnimation;

        private CounterHolder counter;
        private AnimatedButton button;

        /// <summary>
        /// The counter and button are looked up once among the child objects.
        /// </summary>
        private void Awake() {
            counter = GetComponentInChildren<CounterHolder>();
            button = GetComponentInChildren<AnimatedButton>();
        }

        public void SetStock(long quantity) {
            if (counter) {
                counter.Value = quantity;
            }
            if (stockUpdateAnimation) {
                stockUpdateAnimation.Trigger();
            }
            if (noUseButton)
                return; // no use button! nothing else to do

            // Zero or negative stock disables the button; for example, SetStock(0) greys it out
            // and SetStock(3) enables it again.
            if (quantity <= 0) {
                button.SetInteractable(false);
            } else {
                button.SetInteractable(true);
            }
        }
    }
}
