/*
 * Switches the screen out of classic-game mode by making every listed button non-interactable and
 * calling SwapDisable on every listed state swapper.
 */
using IxroMex.Graphics;
using UnityEngine;
using UnityEngine.UI;

namespace IxroMex.UI {
    public class ClassicGameSwapper : MonoBehaviour {
        public AnimatedButton[] disableButtons;
        public StateSwapper[] disableStates;

        public void Swap() {
            foreach (AnimatedButton button in disableButtons) {
                button.SetInteractable(false);
            }
            foreach (StateSwapper state in disableStates) {
                state.SwapDisable();
            }
        }
    }
}
