using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// The flag button that C_SoundController.f_Init sets; its sprites follow the order of Languages.Language.
/// </summary>
public class LangButton : MonoBehaviour
{
    public static LangButton Instance;
    public List<Sprite> ml_flags = new List<Sprite>();

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        C_SoundController.f_Init();
    }

    public void SetSprite(Languages.Language lang)
    {
        GetComponent<Image>().sprite = ml_flags[(int)lang];
    }
}
