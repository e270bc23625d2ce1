// Stand-in for the Unity engine's UI (not the engine itself): images and texts only keep what the
// scripts set; nothing is drawn.
namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Color color = Color.white;
        public Sprite sprite;
    }

    public class Text : Behaviour
    {
        public string text = "";
        public Color color = Color.white;
    }
}
