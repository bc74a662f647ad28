// Stand-in for UnityEngine.UI and UnityEngine.EventSystems: the UI components hold their values (text,
// sprite, fill, toggle, input); nothing is drawn.
namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
        public RectTransform rectTransform { get { return transform as RectTransform; } }
    }
    public class Text : Graphic
    {
        public string text = "";
        public int fontSize = 14;
    }
    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1;
        public void SetNativeSize() { }
    }
    public class Button : Behaviour { }
    public class Toggle : Behaviour
    {
        public bool isOn = true;
    }
    public class InputField : Behaviour
    {
        public string text = "";
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
}
