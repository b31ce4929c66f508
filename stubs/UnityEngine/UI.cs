// Stand-in for Unity's UI (UnityEngine.UI): the widgets the scripts read and write, as plain
// components. Not Unity's code.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
        public Color color;
    }

    public class Button : Component { public bool interactable = true; }
    public class Slider : Component { public float value; }
    public class Image : Component { public float fillAmount; }
}
