// Stand-in for the Unity engine's UI: a label's text and an image's colour and fill.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class Image : Component
    {
        public Color color = new Color(1, 1, 1, 1);
        public float fillAmount = 1;
    }
}
