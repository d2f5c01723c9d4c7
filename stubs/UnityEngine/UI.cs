// Plain stand-in for the Unity engine: the UI components that the scripts read and set.
namespace UnityEngine.UI;

public class Text : Component
{
    public string text;
}

public class Scrollbar : Component
{
    /// <summary>
    /// Unlike Unity's Scrollbar, which clamps size to 0..1, this field keeps any value.
    /// </summary>
    public float size;
}

public class Toggle : Component
{
    public System.Action<bool> onValueChanged = delegate { };
    bool on;

    public bool isOn
    {
        get { return on; }
        set
        {
            if (on != value)
            {
                on = value;
                onValueChanged(value);
            }
        }
    }
}
