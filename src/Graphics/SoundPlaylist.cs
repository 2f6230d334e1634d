/*
 * Plays audioClips in order as one-shots, after an optional start delay. Before each next clip it
 * waits the current clip's length plus betweenClipDelay.
 */
using System.Collections;
using UnityEngine;
using Gamelogic.Extensions;

namespace IxroMex.Graphics
{        
    public class SoundPlaylist : MonoBehaviour
    {
        public AudioClip[] audioClips;
        public AudioSource audioSource;
        public bool playOnAwake;
        public float startDelay;
        public float betweenClipDelay;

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
            // Each call starts an independent playlist, so calling it while one is running plays
            // both at the same time.
            StartCoroutine(Playlist());
        }

        private IEnumerator Playlist()
        {
            if (startDelay > 0)
            {
                yield return new WaitForSeconds(startDelay);
            }

            foreach (var clip in audioClips)
            {
                audioSource.PlayOneShot(clip);
                // For example, a 2-second clip with a 0.5-second delay starts the next clip 2.5
                // seconds later.
                yield return new WaitForSeconds(clip.length + betweenClipDelay);
            }
            yield return null;
        }
    }
}
