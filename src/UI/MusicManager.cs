/*
 * Binds a slider to the music volume of the SoundEqualizer found on the object tagged
 * BackgroundMusic. Awake finds the equalizer and the child swappers, so both exist before Start
 * loads the current volume into the slider and swappers. SwitchMusic writes the slider value back
 * and refreshes the swappers.
 */
using UnityEngine;
using UnityEngine.UI;
using IxroMex.Graphics;

namespace IxroMex.UI
{
    public class MusicManager : MonoBehaviour
    {
        private SoundEqualizer soundEqualizer;
        private Slider m_musicSlider;
        private StateSwapper[] buttonSwappers;

        private void Awake()
        {
            soundEqualizer = GameObject.FindGameObjectWithTag("BackgroundMusic").GetComponent<SoundEqualizer>();
            buttonSwappers = GetComponentsInChildren<StateSwapper>();
        }

        void Start()
        {
            float volume = soundEqualizer.MusicVolume;
            m_musicSlider = this.GetComponent<Slider>();
            m_musicSlider.value = volume;

            foreach(StateSwapper swapper in buttonSwappers)
            {
                // Any volume above zero shows the on state; exactly 0 shows the muted state.
                swapper.Swap(volume > 0);
            }
        }

        public void SwitchMusic()
        {
            soundEqualizer.MusicVolume = m_musicSlider.value;

            foreach (StateSwapper swapper in buttonSwappers)
            {
                swapper.Swap(m_musicSlider.value > 0);
            }
        }
    }
}
