/*
 * Base for two-state visuals: the public methods set the swapped flag and call the virtual Swap,
 * which subclasses override to apply the state.
 */
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;

namespace IxroMex.UI
{
    public class StateSwapper : MonoBehaviour
    {
        /// <summary>
        /// True means the disabled state; State reports the inverse, so the enabled state reads
        /// true.
        /// </summary>
        protected bool swapped = false;

        public bool State
        {
            get { return !swapped; }
        }

        public void SwapEnable()
        {
            swapped = false;
            Swap();
        }

        public void SwapDisable()
        {
            swapped = true;
            Swap();
        }

        public void Swap(bool enable)
        {
            swapped = !enable;
            Swap();
        }

        public void SwapToggle()
        {
            swapped = !swapped;
            Swap();
        }

        virtual protected void Swap()
        {
        }
    }
}
