// Stand-in for Unity's UI layout components: ScrollRect, AspectRatioFitter.
namespace UnityEngine.UI
{
    /// <summary>
    /// These only store their values; unlike Unity, setting them moves or resizes nothing.
    /// </summary>
    public class ScrollRect : UIBehaviour
    {
        [SerializeField] private float m_HorizontalNormalizedPosition;
        [SerializeField] private float m_VerticalNormalizedPosition = 1f;

        public float horizontalNormalizedPosition { get { return m_HorizontalNormalizedPosition; } set { m_HorizontalNormalizedPosition = value; } }
        public float verticalNormalizedPosition { get { return m_VerticalNormalizedPosition; } set { m_VerticalNormalizedPosition = value; } }
    }

    public class AspectRatioFitter : UIBehaviour
    {
        [SerializeField] private float m_AspectRatio = 1f;

        public float aspectRatio { get { return m_AspectRatio; } set { m_AspectRatio = value; } }
    }
}
