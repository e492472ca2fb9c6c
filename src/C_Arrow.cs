using UnityEngine;

/// <summary>
/// The hint arrow: when its period ends it shows itself at _anchor and raises onArrowEnabled.
/// </summary>
public class C_Arrow : MonoBehaviour
{
    public static C_Arrow Instance;
    public GameObject _anchor;
    public C_PeriodController _period;

    public event System.Action onArrowEnabled;

    void Awake()
    {
        Instance = this;
        _period.onPeriodEnd += f_Active;
    }

    private void f_Active()
    {
        if (_anchor != null)
        {
            transform.position = _anchor.transform.position;
        }
        GetComponent<SpriteRenderer>().enabled = true;
        if (onArrowEnabled != null) onArrowEnabled();
    }

    public void f_DeActive()
    {
        GetComponent<SpriteRenderer>().enabled = false;
        _period.isActive = false;
    }
}
