/*
 * Holds one equipped item at most: adding one destroys the object of every held item, then stores
 * the new item and reparents it here.
 */
using UnityEngine;

public class InventoryEquipped : Inventory
{
    public static InventoryEquipped Instance => FindObjectOfType<InventoryEquipped>();

    // The equipped item replaces the one before.
    public void AddItem(InventoryItem item)
    {
        foreach (var old in itemsDictionary.Values)
            Destroy(old.gameObject);
        itemsDictionary.Clear();
        itemsDictionary[item.type] = item;
        item.transform.SetParent(transform);
    }
}
