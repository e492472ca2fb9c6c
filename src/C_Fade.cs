/*
 * Fades a screen overlay to opaque, then loads another level, optionally showing a fullscreen
 * banner and starting a new random melody first.
 */
using UnityEngine;
using System.Collections;

public class C_Fade : MonoBehaviour
{
    [Range(10, 100)] public float speed;
    private bool _isFading;

    /// <summary>
    /// Only the first call fades: later ones, such as Escape held over several frames, are ignored.
    /// </summary>
    public void f_Start(string LevelName, bool inter = true)
    {
        if (_isFading) return;
        _isFading = true;
        transform.gameObject.SetActive(true);
        StartCoroutine(Fade(LevelName, inter));
    }

    IEnumerator Fade(string LevelName, bool inter)
    {
        // Each step adds 1/speed to the first child Image's alpha about every 0.01 s, so speed 50
        // takes 50 steps.
        while (transform.GetChild(0).GetComponent<UnityEngine.UI.Image>().color.a < 1)
        {
            transform.GetChild(0).GetComponent<UnityEngine.UI.Image>().color += new Color(0f, 0f, 0f, 1f / speed);
            yield return new WaitForSeconds(0.01f);
        }
        if (inter)
        {
            ManagerGoogle.Instance.ShowFullscreenBanner();
        }
        if (C_MelodyController.Instance != null)
        {
            C_MelodyController.Instance.f_PlayNewRandomMelody();
        }
        Application.LoadLevel(LevelName);
    }
}
