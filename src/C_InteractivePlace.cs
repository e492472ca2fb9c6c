using UnityEngine;

/// <summary>
/// A clickable place of a level; the level decides what a click does while it is active or not.
/// </summary>
public class C_InteractivePlace : MonoBehaviour
{
    public bool isActive;

    public event System.Action onMouseDown;

    void OnMouseDown()
    {
        if (onMouseDown != null) onMouseDown();
    }
}
