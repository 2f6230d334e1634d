// Stand-in for Unity's rendering components: Renderer, SpriteRenderer, ParticleSystem (nothing is drawn).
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
        public void Play()
        {
        }
    }
}
