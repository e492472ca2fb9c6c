/*
 * Keeps level state in PlayerPrefs: a level counts as complete only when its key holds 1, and a
 * key that was never set reads 0.
 */
using UnityEngine;

public class C_SaveController : MonoBehaviour {

	public static void f_LevelOpen(string LevelName, int pathNum)
    {
        PlayerPrefs.SetInt(LevelName, 1);
        PlayerPrefs.SetInt("Path", pathNum);
        
    }
    
    public static bool f_CheckComplete(string LevelName)
    {
        if (PlayerPrefs.GetInt(LevelName) == 1)
        {
            return true;
        }
        return false;
    }
}
