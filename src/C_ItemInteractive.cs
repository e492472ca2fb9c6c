using UnityEngine;
using System.Collections;
using DG.Tweening;

/// <summary>
/// An item of a level. The first click on it raises onOneClickItem, the second onDoubleClickItem, after which
/// it is no longer clickable. Once in the inventory and isNeedToMove, it is dragged onto _objActivate: a drop
/// within minDistance settles it there (onStayOnPlace), any other drop sends it back to its cell
/// (onReturnToStart). A drag of an item outside the inventory is a swipe (onSwipe). Input counts only while
/// C_GameManager.instance.isReady.
/// </summary>
public class C_ItemInteractive : MonoBehaviour
{
    public C_Enums.GameItems item;
    public float minDistance = 1;
    public GameObject _objActivate;
    public SpriteRenderer _hint;

    public bool inInventory;
    public bool onPlace;
    public bool isNeedToMove;
    public bool isClickable = true;
    public int _inventoryNumber;
    public int _currentClicks;

    public event System.Action onOneClickItem;
    public event System.Action onDoubleClickItem;
    public event System.Action onStayOnPlace;
    public event System.Action onReturnToStart;
    public event System.Action onSwipe;

    private bool isDragged;

    void OnMouseDown()
    {
        if (!C_GameManager.instance.isReady || !isClickable)
        {
            return;
        }
        _currentClicks++;
        if (_currentClicks == 1)
        {
            if (onOneClickItem != null) onOneClickItem();
        }
        else if (_currentClicks >= 2)
        {
            isClickable = false;
            if (onDoubleClickItem != null) onDoubleClickItem();
        }
    }

    void OnMouseDrag()
    {
        if (!C_GameManager.instance.isReady || Input.GetAxis("Mouse X") == 0 && Input.GetAxis("Mouse Y") == 0)
        {
            return;
        }
        isDragged = true;
        if (inInventory && isNeedToMove && !onPlace)
        {
            Vector3 pointer = Camera.main.ScreenPointToRay(Input.mousePosition).origin;
            transform.position = new Vector3(pointer.x, pointer.y, transform.position.z);
        }
    }

    void OnMouseUp()
    {
        if (!isDragged || !C_GameManager.instance.isReady)
        {
            return;
        }
        isDragged = false;
        if (!inInventory)
        {
            if (onSwipe != null) onSwipe();
        }
        else if (isNeedToMove && !onPlace)
        {
            if (_objActivate != null && Vector2.Distance(transform.position, _objActivate.transform.position) <= minDistance)
            {
                onPlace = true;
                transform.position = _objActivate.transform.position;
                if (onStayOnPlace != null) onStayOnPlace();
            }
            else
            {
                StartCoroutine(f_EffectMove());
                if (onReturnToStart != null) onReturnToStart();
            }
        }
    }

    /// <summary>
    /// A short punch of the scale, as a map point gives on a click.
    /// </summary>
    public void f_ClickEffect()
    {
        transform.DOPunchScale(new Vector3(-0.2f, -0.2f, -0.2f), 0.3f);
    }

    /// <summary>
    /// Moves the item onto its inventory cell.
    /// </summary>
    public IEnumerator f_EffectMove()
    {
        transform.DOMove(C_InventoryController.Instance._cells[_inventoryNumber]._place.position, 0.3f);
        yield return new WaitForSeconds(0.3f);
    }

    public void f_GoToPos(Vector3 pos)
    {
        transform.DOMove(pos, 0.5f).OnComplete(() =>
        {
            onPlace = true;
        });
    }
}
