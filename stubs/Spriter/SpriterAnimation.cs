// Stand-in for SpriterDotNet's SpriterAnimation: an animation's name and length.
namespace SpriterDotNet
{
    [System.Serializable]
    public class SpriterAnimation
    {
        public string Name;
        public float Length;
    }
}
