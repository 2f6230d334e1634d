/*
 * Plays one randomly chosen clip from audioClips as a one-shot. It also plays on Awake when
 * playOnAwake is set and an AudioSource was assigned or found.
 */
using UnityEngine;
using Gamelogic.Extensions;
using Gamelogic.Extensions.Algorithms;

namespace IxroMex.Graphics
{
    public class RandomSound : MonoBehaviour
    {
        public AudioClip[] audioClips;
        public AudioSource audioSource;
        public bool playOnAwake;

        void Awake()
        {
            if (audioSource == null) 
            {
                audioSource = GetComponent<AudioSource>();
            }
            if (playOnAwake && audioSource != null)
            {
                Play();
            }
        }

        public void Play() 
        {
            // PlayOneShot lets overlapping calls layer over each other instead of cutting each
            // other off.
            audioSource.PlayOneShot(audioClips.RandomItem());
        }

    }
}
