// Stand-in for Unity's rendering components: Renderer, SpriteRenderer, ParticleSystem (nothing is drawn).
using System;

namespace UnityEngine
{
    public class Renderer : Component
    {
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool flipX;
    }

    public class ParticleSystem : Component
    {
        [NonSerialized] private bool m_Playing;

        /// <summary>True once Play was called: nothing is emitted, so it never ends.</summary>
        public bool isPlaying { get { return m_Playing; } }

        public void Play()
        {
            m_Playing = true;
        }
    }
}
