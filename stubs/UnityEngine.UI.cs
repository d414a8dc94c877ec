// Stand-in for Unity's UI (UnityEngine.UI): a label's text and a toggle's state, nothing drawn.
namespace UnityEngine.UI;

public class Text : Component
{
    public string text = "";
}

public class Toggle : Component
{
    public bool isOn = true;
}
