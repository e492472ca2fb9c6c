/*
 * Chooses the voice language code and plays sounds loaded by path from Resources. On first run
 * f_Init picks a code from the system language and saves it to PlayerPrefs with a FirstStart
 * marker; later runs read the saved code. Both paths update LangButton. f_PlaySoundLang builds
 * "Sounds/<code>/<name>", so f_Init must run before it. The two converters map codes to
 * Languages.Language and back, with English as the fallback.
 */
using System.Collections.Generic;
using UnityEngine;

public class C_SoundController : MonoBehaviour
{
    public static string _lang;
    static Dictionary<string, int> hr;

    public static void f_Init()
    {    
        // FirstStart marks that a language was stored, so later launches keep the saved choice
        // instead of following the system language.
        if (!PlayerPrefs.HasKey("FirstStart"))
        {
            _lang = f_LangSufix();
            PlayerPrefs.SetInt("FirstStart", 1);
            PlayerPrefs.SetString("Lang", _lang);

            LangButton.Instance.SetSprite(f_ConvertStringToEnum());
        }
        else
        {
            _lang = PlayerPrefs.GetString("Lang");
            LangButton.Instance.SetSprite(f_ConvertStringToEnum());
            print(_lang);
        }
    }

    public static void f_PlaySound(string name, Vector3 pos)
    {
        if (GameSettings.IsSoundsEnabled())
        {
            // The clip is loaded by name on every call. With sounds disabled nothing is loaded.
            AudioSource.PlayClipAtPoint(Resources.Load("Sounds/Fx/" + name) as AudioClip, pos);
        } 
    }

    public static void f_PlaySoundLang(string name)
    {
        if (GameSettings.IsSoundsEnabled())
        {
            string path = "Sounds/" + _lang + "/" + name;
            // Voice clips always play at the fixed point (0, 0, -10) rather than at a caller-given
            // position.
            AudioSource.PlayClipAtPoint(Resources.Load(path) as AudioClip, new Vector3(0, 0, -10));
        }
    }

    /// <summary>
    /// Any system language not listed yields "en". Spanish uses "sp", matching the folder names and
    /// both converters.
    /// </summary>
    static string f_LangSufix()
    {
        switch (Application.systemLanguage)
        {
            case SystemLanguage.English:
                return "en";
            case SystemLanguage.Russian:
                return "ru";
            case SystemLanguage.Spanish:
                return "sp";
            case SystemLanguage.Italian:
                return "it";
            case SystemLanguage.Portuguese:
                return "pt";
            default:
                return "en";

        }
    }

    /// <summary>
    /// The inverse of f_ConvertStringToEnum for the five listed languages: "ru" becomes Russian and
    /// back to "ru".
    /// </summary>
    public static string f_ConvertEnumToString(Languages.Language lang)
    {
        switch (lang)
        {
            case Languages.Language.English:
                return "en";
            case Languages.Language.Russian:
                return "ru";
            case Languages.Language.Spanish:
                return "sp";
            case Languages.Language.Portuguese:
                return "pt";
            case Languages.Language.Italian:
                return "it";
            default:
                return "en";

        }
    }

    /// <summary>
    /// Reads the static _lang, so it reflects whatever f_Init or other code last stored. An unknown
    /// or null code gives English.
    /// </summary>
    public static Languages.Language f_ConvertStringToEnum()
    {
        switch (_lang)
        {
            case "en":
                return Languages.Language.English;
            case "ru":
                return Languages.Language.Russian;
            case "sp":
                return Languages.Language.Spanish;
            case "pt":
                return Languages.Language.Portuguese;
            case "it":
                return Languages.Language.Italian;
            default:
                return Languages.Language.English;
        }
    }
}
