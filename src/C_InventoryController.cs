using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class C_InventoryCell
{
    public bool isBusy;
    public Transform _place;
}

/// <summary>
/// The inventory bar under the level's Canvas: items taken by a double click wait in its cells until they are
/// dropped on their place. The levels free a cell themselves once its item is used.
/// </summary>
public class C_InventoryController : MonoBehaviour
{
    public static C_InventoryController Instance;
    public List<C_InventoryCell> _cells = new List<C_InventoryCell>();
    [SerializeField]
    private GameObject _panel;
    private List<C_ItemInteractive> _items = new List<C_ItemInteractive>();

    void Awake()
    {
        Instance = this;
    }

    public void f_AddElement(C_ItemInteractive item)
    {
        _panel.SetActive(true);
        int free = _cells.FindIndex(c => !c.isBusy);
        if (free < 0)
        {
            return;
        }
        _cells[free].isBusy = true;
        item._inventoryNumber = free;
        item.inInventory = true;
        _items.Add(item);
    }

    public void f_RemoveElement(C_ItemInteractive item)
    {
        _items.Remove(item);
    }

    public void f_InventoryOff()
    {
        _panel.SetActive(false);
    }
}
