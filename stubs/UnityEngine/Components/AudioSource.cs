// Stand-in for Unity's AudioSource: nothing is heard; it reports what it was asked to play.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        [NonSerialized] private bool m_Playing;
        [NonSerialized] private float m_StartTime;

        public AudioClip clip;
        public bool loop;
        public float volume = 1f;

        /// <summary>The clips given to PlayOneShot, in order.</summary>
        [NonSerialized] public readonly List<AudioClip> oneShots = new List<AudioClip>();

        /// <summary>
        /// True from Play until Stop, or until a non-looping clip with a length has run that long.
        /// </summary>
        public bool isPlaying
        {
            get
            {
                if (!m_Playing)
                {
                    return false;
                }
                if (!loop && clip != null && clip.length > 0f && Time.time - m_StartTime >= clip.length)
                {
                    m_Playing = false;
                }
                return m_Playing;
            }
        }

        public void Play()
        {
            m_Playing = true;
            m_StartTime = Time.time;
        }

        public void Stop()
        {
            m_Playing = false;
        }

        public void PlayOneShot(AudioClip clip)
        {
            oneShots.Add(clip);
        }
    }
}
