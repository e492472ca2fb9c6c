using UnityEngine;

public static class GameSettings
{
    /// <summary>
    /// The rule of C_AudioController.Awake: only a stored 0 in "sounds_on" turns sounds off.
    /// </summary>
    public static bool IsSoundsEnabled()
    {
        return PlayerPrefs.GetInt("sounds_on", 1) != 0;
    }
}
