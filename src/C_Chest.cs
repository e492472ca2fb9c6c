/*
 * Disables the chest's Animator and raises onEndDeactivate on f_Deactive; a mouse click raises
 * onButtonDown only while the game manager reports ready.
 */
using UnityEngine;
using System;

public class C_Chest : MonoBehaviour
{
    public event Action onEndDeactivate;
    public event Action onButtonDown;

    public void f_Deactive()
    {
        var anim = GetComponent<Animator>();
        anim.enabled = false;
        onEndDeactivate();
    }
    
    private void OnMouseDown()
    {
        if (C_GameManager.instance.isReady)
        {
            onButtonDown();   
        }
    }
}
