/*
 * A clickable map point. When isActive is set, releasing the mouse logs the level, plays a sound
 * and punches the scale, then raises OnMouseButtonDown. f_ActiveEffect pulses the point's color
 * and size.
 */
using UnityEngine;
using DG.Tweening;

public class C_MapPoint : MonoBehaviour
{
    public event System.Action OnMouseButtonDown;

    public bool isActive;
    public string levelName;

    void OnMouseUp()
    {
        if (isActive)
        {
            GoogleAnalytics.Instance.LogScreen(levelName);
            C_SoundController.f_PlaySound("lsel", Camera.main.transform.position);
            f_ClickEffect();
        }
    }
    
    #region Appearance Effects
    private void f_ClickEffect()
    {
        transform.DOPunchScale(new Vector3(-0.2f, -0.2f, -0.2f), 0.3f).OnComplete(() =>
        {
            // Raised only after the punch tween completes, so the level fade starts after the
            // click effect has played.
            OnMouseButtonDown();
        });
    }

    public void f_ActiveEffect()
    {
        transform.GetComponent<SpriteRenderer>().DOColor(Color.green, 0.5f).OnComplete(() =>
        {
            transform.GetComponent<SpriteRenderer>().DOColor(Color.yellow, 0.5f);
        });
        transform.DOScale(transform.localScale + new Vector3(0.2f, 0.2f, 0.2f), 0.5f).OnComplete(() =>
        {
            transform.DOScale(transform.localScale - new Vector3(0.2f, 0.2f, 0.2f), 0.5f).OnComplete(() =>
            {
                // Restarts itself after each shrink, so the pulse repeats until its tweens are
                // killed; the shrink reads the grown scale, so each cycle returns to the original
                // size.
                f_ActiveEffect();
            });
        });
    }
    #endregion
}
