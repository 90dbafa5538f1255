using UnityEngine;

// The backpack's items in the chest screen.
public class InventoryBackpackBox : Inventory
{
    public static InventoryBackpackBox Instance => FindObjectOfType<InventoryBackpackBox>();

    public void GatherAllitem()
    {
        foreach (var item in InventoryBackpack.Instance.itemsDictionary.Values)
            UpdateItemCount(item.type, item.count);
    }
}
