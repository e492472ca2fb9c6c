/*
 * Main menu handlers. Start logs the screen, hides the banner, keeps the screen awake and applies
 * the stored language. The buttons pick a difficulty and fade to the living room, open store or
 * web pages, start a purchase or quit.
 */
using UnityEngine;

public class C_Menu : MonoBehaviour
{
    [SerializeField]
    private C_Fade mv_Fade;
    
    public string URL = "http://www.jalnevan.com/";
	
	void Start ()
    {
        GoogleAnalytics.Instance.LogScreen("Menu");
        ManagerGoogle.Instance.HideSmallBanner();
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        C_LanguageController.f_SetLang(C_LanguageController.f_GetLang2());
    }

    public void f_Play2()
    {
        C_SoundController.f_PlaySound("lsel", Camera.main.transform.position);
        // The two play buttons differ only in the difficulty stored in C_PropertyController before
        // the scene changes.
        C_PropertyController._level = C_Enums.HardLevel.Easy;
        mv_Fade.f_Start("LivingRoom", true);
    }

    public void f_Play5()
    {
        C_SoundController.f_PlaySound("lsel", Camera.main.transform.position);
        C_PropertyController._level = C_Enums.HardLevel.Hard;
        mv_Fade.f_Start("LivingRoom", true);
       
    }

    public void f_Rate()
    {
        Application.OpenURL("market://details?id=com.talvelin.doors100");
    }
    
    public void f_Web()
    {
        Application.OpenURL("market://search?q=pub:Sample+Studio");
    }

    public void f_Add()
    {
        BillingManager.Instance.Purchase("admob");
    }

    public void f_Site()
    {
        Application.OpenURL(URL);
    }

    public void f_Yes()
    {
        Application.Quit();
    }
    
}
