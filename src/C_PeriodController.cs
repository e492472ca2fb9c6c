using UnityEngine;

/// <summary>
/// Counts a period while isActive; at its end it stops and raises onPeriodEnd once.
/// </summary>
public class C_PeriodController : MonoBehaviour
{
    public bool isActive;
    private float _time;
    private float _passed;

    public event System.Action onPeriodEnd;

    public void f_On(float time = 8)
    {
        _time = time;
        _passed = 0;
        isActive = true;
    }

    void Update()
    {
        if (!isActive)
        {
            return;
        }
        _passed += Time.deltaTime;
        if (_passed >= _time)
        {
            isActive = false;
            if (onPeriodEnd != null) onPeriodEnd();
        }
    }
}
