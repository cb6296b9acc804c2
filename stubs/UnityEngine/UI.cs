// Stand-in for Unity's UI components (UnityEngine.UI) and the UnityEngine.SceneManagement namespace:
// they keep what the scripts set; nothing is drawn.
namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour { }

    public class Text : Graphic
    {
        public string text = "";
        public override string ToString() => "Text \"" + text + "\"";
    }

    public class Image : Graphic
    {
        public Sprite sprite;

        // Unity's UI asks this before a click reaches the image.
        public virtual bool IsRaycastLocationValid(Vector2 screenPoint, Camera eventCamera) => true;
        public override string ToString() => "Image sprite=" + (sprite is null ? "none" : sprite.name);
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
        public override string ToString() => GetType().Name + " interactable=" + interactable;
    }

    public class Button : Selectable { }

    public class Slider : Selectable { }
}

namespace UnityEngine.SceneManagement
{
    // Only named by a using directive in the scripts; levels load through Application.LoadLevel.
    public static class SceneManager { }
}
