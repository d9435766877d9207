// Stand-in for Unity's UI components (not Unity itself): only what the game sets. A Button names the
// method it is wired to (onClick), so the player can press it by that name.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class Image : Component { }

    public class Button : Component
    {
        public bool interactable = true;
        public string onClick;
    }
}
