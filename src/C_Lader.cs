/*
 * A ladder that is dragged along X between two bounds while isMoveble is set, and that snaps to a
 * target X when released close enough. While it is not movable, a click raises onMouseDown
 * instead, so the same object works as a draggable piece and, once placed, as a button. Dragging
 * and clicking require the GameManager isReady flag; release does not check it.
 */
using UnityEngine;

/// <summary>
/// Serializable so the left and right limits can be set as a pair in the inspector.
/// </summary>
[System.Serializable]
public class C_BoundX
{
    public float left;
    public float right;
}
public class C_Lader : MonoBehaviour
{
    /// <summary>
    /// True means drags move the ladder; false means clicks raise onMouseDown. A successful snap
    /// sets it to false.
    /// </summary>
    public bool isMoveble;

    public C_BoundX _bound;
    /// <summary>
    /// Snap tolerance: a release counts as placed only when strictly less than _delta from
    /// _targetX.
    /// </summary>
    public float _delta;
    public float _targetX;
    
    
    
    /// <summary>
    /// Invoke is called directly, so a handler must be subscribed before the first click that
    /// passes the check.
    /// </summary>
    private void OnMouseDown()
    {
        if (!isMoveble && C_GameManager.instance.isReady)
        {
            onMouseDown.Invoke();
        }
    }

    private void OnMouseDrag()
    {
        if (isMoveble && C_GameManager.instance.isReady)
        {
            f_Move();
        }
    }

    /// <summary>
    /// Follows the mouse's world X only while the current X is within the bounds, then clamps the
    /// result. Lerp clamps t at 1: at 60 fps, deltaTime * 50 is about 0.83, so the ladder closes
    /// 83% of the gap each frame, and below 50 fps it jumps straight to the cursor.
    /// </summary>
    public void f_Move()
    {
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

        if (transform.position.x >= _bound.left)
        {
            if (transform.position.x <= _bound.right)
            {
                transform.position = Vector3.Lerp(transform.position, new Vector3(ray.origin.x, transform.position.y, transform.position.z), Time.deltaTime * 50);

                if(transform.position.x < _bound.left)
                {
                    transform.position = new Vector3(_bound.left,transform.position.y, transform.position.z);
                } else if(transform.position.x > _bound.right)
                {
                    transform.position = new Vector3(_bound.right,transform.position.y,transform.position.z);
                }
           
            }
            
        }
    }

    private void OnMouseUp()
    {
        if (isMoveble)
        {
            // A drop within _delta of _targetX on either side snaps the ladder. For example, with
            // a target of 5 and _delta of 0.5, a drop at x = 4.6 or 5.4 snaps, but 4.4 does not.
            if (Mathf.Abs(_targetX - transform.position.x) < _delta)
            {
                isMoveble = false;
                transform.position = new Vector3(_targetX, transform.position.y,transform.position.z);
                // Raised once per snap, since isMoveble is now false and later releases skip this
                // block.
                onPlace.Invoke();
            }

        }
    }

    public event System.Action onPlace;
    public event System.Action onMouseDown;
}
