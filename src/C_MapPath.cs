/*
 * Reveals a path by making its child sprites opaque, either gradually in f_Build, which then calls
 * the callback, or at once in f_ActiveFast.
 */
using UnityEngine;
using System.Collections;

public class C_MapPath : MonoBehaviour
{
	public IEnumerator f_Build(System.Action a)
    {
        for (int i = 0; i < gameObject.transform.childCount; i++)
        {
            // Alpha rises by 0.02 per step, so a child that starts at 0 takes 50 steps of at least
            // 0.01 seconds each.
            while(gameObject.transform.GetChild(i).transform.GetComponent<SpriteRenderer>().color.a < 1)
            {
                gameObject.transform.GetChild(i).transform.GetComponent<SpriteRenderer>().color += new Color(0, 0, 0, 0.02f);
                yield return new WaitForSeconds(0.01f);
            }
        }
        
        a();
    }

    public void f_ActiveFast()
    {
        for (int i = 0; i < gameObject.transform.childCount; i++)
        {
            gameObject.transform.GetChild(i).transform.GetComponent<SpriteRenderer>().color = Vector4.one;
        }
    }

}
