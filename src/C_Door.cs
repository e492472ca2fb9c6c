using UnityEngine;

/// <summary>
/// A level's door: forwards clicks, and raises onOpen when it is told to open.
/// </summary>
public class C_Door : MonoBehaviour
{
    public bool isActive;

    public event System.Action onMouseDown;
    public event System.Action onOpen;

    void OnMouseDown()
    {
        if (onMouseDown != null) onMouseDown();
    }

    public void f_Open()
    {
        if (onOpen != null) onOpen();
    }
}
