// Stands in for Unity's UI: a label's text, which the start prints. Nothing is drawn.
namespace UnityEngine.UI;

public class Text : Component
{
    public string text;
}
