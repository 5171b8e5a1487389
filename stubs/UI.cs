// Stand-in for Unity's UI components (UnityEngine.UI): they keep what they would show.
namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class RawImage : Graphic
    {
        public Texture texture;
    }

    public class Toggle : MonoBehaviour
    {
        public bool isOn;
    }
}
