/*
 * Plays a click sound at the main camera, then loads the MainMenu scene.
 */
using UnityEngine;

public class C_UIController : MonoBehaviour
{
    public void f_LoadMenu()
    {
        C_SoundController.f_PlaySound("lsel", Camera.main.transform.position);
        Application.LoadLevel("MainMenu");
    }
}
