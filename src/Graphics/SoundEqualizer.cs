using UnityEngine;

namespace IxroMex.Graphics
{
    /// <summary>
    /// Holds the music and sound volumes, 0 to 1, kept in PlayerPrefs so they carry across scenes.
    /// The music volume goes to backgroundMusic and the sound volume to every other AudioSource in
    /// the scene, at Start and whenever a volume is set. One sits on the object tagged
    /// "BackgroundMusic" in each scene.
    /// </summary>
    public class SoundEqualizer : MonoBehaviour
    {
        public AudioSource backgroundMusic;

        public float MusicVolume
        {
            get
            {
                return PlayerPrefs.GetFloat("MusicVolume", 1f);
            }
            set
            {
                PlayerPrefs.SetFloat("MusicVolume", value);
                ApplyVolumes();
            }
        }

        public float SoundVolume
        {
            get
            {
                return PlayerPrefs.GetFloat("SoundVolume", 1f);
            }
            set
            {
                PlayerPrefs.SetFloat("SoundVolume", value);
                ApplyVolumes();
            }
        }

        public bool MusicOn
        {
            get { return MusicVolume > 0; }
        }

        public bool SoundOn
        {
            get { return SoundVolume > 0; }
        }

        private void Start()
        {
            ApplyVolumes();
        }

        private void ApplyVolumes()
        {
            foreach (AudioSource source in FindObjectsOfType<AudioSource>())
            {
                source.volume = source == backgroundMusic ? MusicVolume : SoundVolume;
            }
        }
    }
}
