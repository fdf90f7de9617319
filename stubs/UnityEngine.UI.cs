// Stand-in for Unity's UI package (UnityEngine.UI) and the image effect the game uses: plain
// components that hold what the scripts set. Nothing is drawn.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Sprite overrideSprite;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }

    public class Scrollbar : Behaviour
    {
    }
}

namespace UnityStandardAssets.ImageEffects
{
    /// <summary>An image effect; there is no renderer here, so it only holds whether it is on.</summary>
    public class MotionBlur : UnityEngine.Behaviour
    {
    }
}
