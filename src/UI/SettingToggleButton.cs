/*
 * Keeps an on/off setting in PlayerPrefs under prefKey and mirrors it on every StateSwapper
 * beneath this object. Start applies the stored value. Toggle flips it, toggles the swappers,
 * saves the setting and calls OnToggle for subclasses.
 */
using UnityEngine;
using UnityEngine.UI;

namespace IxroMex.UI
{
    public class SettingToggleButton : MonoBehaviour
    {
        public string prefKey;
        StateSwapper[] stateSwappers;
        bool m_on;

        void Start()
        {
            stateSwappers = GetComponentsInChildren<StateSwapper>();
            // A missing key reads as 0, so the setting starts off.
            m_on = PlayerPrefs.GetInt(prefKey) == 1;
            if (m_on)
            {
                foreach (var s in stateSwappers)
                    s.SwapEnable();
            }
            else
            {
                foreach (var s in stateSwappers)
                    s.SwapDisable();
            }
        }

        public void Toggle()
        {
            m_on = !m_on;
            // The swappers are toggled rather than set, so they match m_on only while nothing else
            // changes them.
            foreach (var s in stateSwappers)
                s.SwapToggle();
            PlayerPrefs.SetInt(prefKey, m_on ? 1 : 0);
            OnToggle(m_on);
        }

        protected virtual void OnToggle(bool enabled)
        {

        }
    }
}
