// Stand-in for HighlightableObject (HighlightingSystem): there is no renderer, so the outline is only its state and colour.
using UnityEngine;

public class HighlightableObject : MonoBehaviour
{
    public bool constantOn { get; private set; }

    public Color constantColor { get; private set; }

    public void ConstantOn(Color color)
    {
        constantOn = true;
        constantColor = color;
    }

    public void ConstantOffImmediate()
    {
        constantOn = false;
    }
}
