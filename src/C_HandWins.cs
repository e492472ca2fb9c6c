using UnityEngine;

/// <summary>
/// The hand hint shown over an item after its first click.
/// </summary>
public class C_HandWins : MonoBehaviour
{
    public event System.Action onHandEnabled;

    public void f_Active(GameObject obj)
    {
        transform.position = obj.transform.position;
        GetComponent<SpriteRenderer>().enabled = true;
        if (onHandEnabled != null) onHandEnabled();
    }

    public void f_DeActive()
    {
        GetComponent<SpriteRenderer>().enabled = false;
    }
}
