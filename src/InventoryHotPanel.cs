/*
 * An Inventory view, reached through Instance, with nothing added.
 */
using UnityEngine;

public class InventoryHotPanel : Inventory
{
    public static InventoryHotPanel Instance => FindObjectOfType<InventoryHotPanel>();
}
