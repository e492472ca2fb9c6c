using UnityEngine;

/// <summary>
/// Holds whether the level takes input; scripts clear isReady while a line or an animation plays.
/// </summary>
public class C_GameManager : MonoBehaviour
{
    public static C_GameManager instance;
    public bool isReady = true;

    void Awake()
    {
        instance = this;
    }
}
