/*
 * Chooses the game language and keeps it in PlayerPrefs under "lang". On Start it uses the saved
 * code; on first run it maps the device language to ru, en, sp, pt or it. It then passes the code
 * to f_SetLang and shows the matching sprite on the language button. f_SetLang copies the code
 * into both this class's static _lang and C_AudioController._local, which selects the voice clip
 * folder. The panel methods scale the button and panel with DOTween, and f_ChangeLang applies a
 * choice, saves it and hides the panel.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.UI;

public class C_LanguageController : MonoBehaviour
{
    public static string _lang;
    string _currentLang;
    public GameObject _currentLangButton;
    public GameObject _langPanel;
    public List<Sprite> ml_langSpr = new List<Sprite>();

    void Start()
    {
        if (!PlayerPrefs.HasKey("lang"))
        {
            _currentLang = f_GetLang();
        }
        else
        {
            _currentLang = PlayerPrefs.GetString("lang");
        }

        f_SetLang(_currentLang);

        f_SetLangDefault();
    }

    /// <summary>
    /// Catalan shares the Spanish code, Belarusian and Ukrainian share the Russian one, and any
    /// unlisted language falls back to en.
    /// </summary>
    public static string f_GetLangFromEnum(SystemLanguage lang)
    {
        if (lang == SystemLanguage.English)
        {
            return "en";
        }
        if (lang == SystemLanguage.Spanish)
        {
            return "sp";
        }
        if (lang == SystemLanguage.Catalan)
        {
            return "sp";
        }
        if (lang == SystemLanguage.Portuguese)
        {
            return "pt";
        }
        if (lang == SystemLanguage.Italian)
        {
            return "it";
        }
        if (lang == SystemLanguage.Russian)
        {
            return "ru";
        }
        if (lang == SystemLanguage.Belarusian)
        {
            return "ru";
        }
        if (lang == SystemLanguage.Ukrainian)
        {
            return "ru";
        }
        return "en";
    }

    /// <summary>
    /// Same mapping as f_GetLangFromEnum, applied to the device language but written out
    /// separately, so a change to one mapping has to be made in both.
    /// </summary>
    public static string f_GetLang()
    {
        if (Application.systemLanguage == SystemLanguage.English)
        {
            return "en";
        }
        if (Application.systemLanguage == SystemLanguage.Spanish)
        {
            return "sp";
        }
        if (Application.systemLanguage == SystemLanguage.Catalan)
        {
            return "sp";
        }
        if (Application.systemLanguage == SystemLanguage.Italian)
        {
            return "it";
        }
        if (Application.systemLanguage == SystemLanguage.Portuguese)
        {
            return "pt";
        }
        if (Application.systemLanguage == SystemLanguage.Russian)
        {
            return "ru";
        }
        if (Application.systemLanguage == SystemLanguage.Belarusian)
        {
            return "ru";
        }
        if (Application.systemLanguage == SystemLanguage.Ukrainian)
        {
            return "ru";
        }
        return "en";
    }

    /// <summary>
    /// Returns the code Start would pick, without writing it to PlayerPrefs or to the statics.
    /// </summary>
    public static string f_GetLang2()
    {
        if (!PlayerPrefs.HasKey("lang"))
        {
            return f_GetLang();
        }
        else
        {
            return PlayerPrefs.GetString("lang");
        }
    }

    public void f_ShowPanel()
    {
        // Both tweens run for 0.3 s at once, so the button shrinks while the panel grows.
        _currentLangButton.transform.DOScale(Vector3.zero, 0.3f);
        _langPanel.transform.DOScale(new Vector3(0.8f, 0.7f, 0), 0.3f);
    }
    public void f_HidePanel()
    {
        _langPanel.transform.DOScale(Vector3.zero, 0.3f);
        _currentLangButton.transform.DOScale(Vector3.one, 0.3f);
    }

    void f_SetLangDefault()
    {
        // Sprite indices follow the order of ml_langSpr: ru 0, en 1, sp 2, pt 3, it 4, so the list
        // needs at least five entries. An unknown code leaves the sprite unchanged but is still
        // saved below.
        switch (_currentLang)
        {
            case "ru":
                _currentLangButton.GetComponent<Image>().sprite = ml_langSpr[0];
                break;
            case "en":
                _currentLangButton.GetComponent<Image>().sprite = ml_langSpr[1];
                break;
            case "sp":
                _currentLangButton.GetComponent<Image>().sprite = ml_langSpr[2];
                break;
            case "pt":
                _currentLangButton.GetComponent<Image>().sprite = ml_langSpr[3];
                break;
            case "it":
                _currentLangButton.GetComponent<Image>().sprite = ml_langSpr[4];
                break;
        }

        // Saving here makes the first-run choice from the device language persist, so later
        // launches read it instead of calling f_GetLang.
        PlayerPrefs.SetString("lang", _currentLang);
    }

    /// <summary>
    /// The parameter hides the static field _lang. The static is updated through f_SetLang, not by
    /// this name.
    /// </summary>
    public void f_ChangeLang(string _lang)
    {
        switch (_lang)
        {
            case "ru":
                _currentLangButton.GetComponent<Image>().sprite = ml_langSpr[0];
                break;
            case "en":
                _currentLangButton.GetComponent<Image>().sprite = ml_langSpr[1];
                break;
            case "sp":
                _currentLangButton.GetComponent<Image>().sprite = ml_langSpr[2];
                break;
            case "pt":
                _currentLangButton.GetComponent<Image>().sprite = ml_langSpr[3];
                break;
            case "it":
                _currentLangButton.GetComponent<Image>().sprite = ml_langSpr[4];
                break;
        }

        // The statics change before the panel hides, so the next voice line already loads from the
        // new language folder.
        f_SetLang(_lang);
        PlayerPrefs.SetString("lang", _lang);
        f_HidePanel();
    }

    /// <summary>
    /// Static so it can be called without an instance. It does not write PlayerPrefs; callers save
    /// the code themselves.
    /// </summary>
    public static void f_SetLang(string lang)
    {
        _lang = lang;
        C_AudioController._local = lang;
    }
}
