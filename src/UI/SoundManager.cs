/*
 * Same slider binding as MusicManager, but for the SoundEqualizer's SoundVolume. Start loads the
 * volume into the slider and the swappers, and SwitchMusic writes the slider value back.
 */
using UnityEngine;
using UnityEngine.UI;
using IxroMex.Graphics;

namespace IxroMex.UI
{
    public class SoundManager : MonoBehaviour
    {
        private SoundEqualizer soundEqualizer;
        private Slider m_soundSlider;
        private StateSwapper[] buttonSwappers;

        private void Awake()
        {
            soundEqualizer = GameObject.FindGameObjectWithTag("BackgroundMusic").GetComponent<SoundEqualizer>();
            buttonSwappers = GetComponentsInChildren<StateSwapper>();
        }

        void Start()
        {
            float volume = soundEqualizer.SoundVolume;
            m_soundSlider = this.GetComponent<Slider>();
            m_soundSlider.value = volume;

            foreach (StateSwapper swapper in buttonSwappers)
            {
                // Any volume above zero shows the on state; exactly 0 shows the muted state.
                swapper.Swap(volume > 0);
            }
        }

        public void SwitchMusic()
        {
            soundEqualizer.SoundVolume = m_soundSlider.value;

            foreach (StateSwapper swapper in buttonSwappers)
            {
                swapper.Swap(m_soundSlider.value > 0);
            }
        }
    }
}
