// Stands in for Unity's engine: the UI's Text and Image (kept, not drawn).
namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text { get; set; } = "";

        public Color color { get; set; } = new Color(0.196f, 0.196f, 0.196f);
    }

    public class Image : MonoBehaviour
    {
        public Color color { get; set; } = Color.white;
    }
}
