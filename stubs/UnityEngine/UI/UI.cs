// Stand-in for Unity's UI components (Text, Image, Toggle): not Unity itself. Nothing is drawn;
// each keeps its state so that it can be printed and tested. A toggle's change reaches the scripts
// through the host's click, as the scene's event bindings would send it.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        public float fillAmount = 1f;
    }

    public class Toggle : Behaviour
    {
        public bool isOn;
    }
}
