// Stand-in for the game engine's (Unity's) UI: a text and a button that draw nothing.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Button : Component
    {
        public bool interactable = true;
    }
}
