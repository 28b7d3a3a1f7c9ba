// Stand-in for the engine's UI (UnityEngine.UI), which cannot run here: a text label.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }
}
