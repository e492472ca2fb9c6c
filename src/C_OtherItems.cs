using UnityEngine;
using DG.Tweening;

/// <summary>
/// A scene object that is clicked, faded or animated away, but never taken into the inventory.
/// </summary>
public class C_OtherItems : MonoBehaviour
{
    public event System.Action onMouseButtonDown;
    public event System.Action onDeactive;

    void OnMouseDown()
    {
        if (onMouseButtonDown != null) onMouseButtonDown();
    }

    /// <summary>
    /// Also the end event of the animation that f_ActiveAnimator starts.
    /// </summary>
    public void f_Deactivate()
    {
        gameObject.SetActive(false);
        if (onDeactive != null) onDeactive();
    }

    public void f_ActiveAnimator()
    {
        GetComponent<Animator>().enabled = true;
    }

    public void f_Fade(System.Action a = null)
    {
        GetComponent<SpriteRenderer>().DOFade(0, 0.5f).OnComplete(() =>
        {
            if (a != null) a();
        });
    }
}
