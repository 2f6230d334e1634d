// Stand-in for Unity's UI base components: UIBehaviour, Graphic, MaskableGraphic, Text, Image, RawImage.
namespace UnityEngine.UI
{
    /// <summary>
    /// These graphics only store their values and draw nothing; material always gives one shared
    /// default, while Unity's gives an assigned material first.
    /// </summary>
    public abstract class UIBehaviour : MonoBehaviour
    {
    }

    [RequireComponent(typeof(RectTransform))]
    [RequireComponent(typeof(CanvasRenderer))]
    public abstract class Graphic : UIBehaviour
    {
        private static Material defaultMaterial;

        [SerializeField] private Color m_Color = Color.white;

        public Color color { get { return m_Color; } set { m_Color = value; } }

        /// <summary>The one shared default material.</summary>
        public Material material
        {
            get
            {
                if (defaultMaterial == null)
                {
                    defaultMaterial = new Material();
                }
                return defaultMaterial;
            }
        }

        public RectTransform rectTransform { get { return transform as RectTransform; } }
    }

    public abstract class MaskableGraphic : Graphic
    {
    }

    public class Text : MaskableGraphic
    {
        [SerializeField] private string m_Text = "";

        public string text { get { return m_Text; } set { m_Text = value ?? ""; } }
    }

    public class Image : MaskableGraphic
    {
        [SerializeField] private Sprite m_Sprite;

        public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
    }

    public class RawImage : MaskableGraphic
    {
        [SerializeField] private Texture m_Texture;
        [SerializeField] private Rect m_UVRect = new Rect(0f, 0f, 1f, 1f);

        public Texture texture { get { return m_Texture; } set { m_Texture = value; } }
        public Rect uvRect { get { return m_UVRect; } set { m_UVRect = value; } }
    }
}
