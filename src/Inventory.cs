using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// The base of every inventory view: the items that it shows, by type, laid out in its grid.
public class Inventory : MonoBehaviour
{
    public Dictionary<ItemType, InventoryItem> itemsDictionary = new Dictionary<ItemType, InventoryItem>();
    public GridLayoutGroup gridLayoutGroup;

    // Shows the item with that count, adding it if new; a count of 0 takes it away.
    public void UpdateItemCount(ItemType type, int count)
    {
        if (count <= 0)
        {
            RemoveItem(type, true);
            return;
        }

        if (!itemsDictionary.ContainsKey(type))
        {
            var item = new GameObject(type.ToString()).AddComponent<InventoryItem>();
            item.type = type;
            item.parentInventory = this;
            item.transform.SetParent(transform);
            itemsDictionary[type] = item;
        }

        itemsDictionary[type].count = count;
    }

    public void RemoveItem(ItemType type, int count)
    {
        if (itemsDictionary.ContainsKey(type) && (itemsDictionary[type].count -= count) <= 0)
            RemoveItem(type, true);
    }

    // The item leaves whatever its count.
    public virtual void RemoveItem(ItemType type, bool all)
    {
        if (!itemsDictionary.ContainsKey(type)) return;
        Destroy(itemsDictionary[type].gameObject);
        itemsDictionary.Remove(type);
    }
}
