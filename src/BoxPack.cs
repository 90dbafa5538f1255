using UnityEngine;

// The open chest's items in the chest screen.
public class BoxPack : Inventory
{
    public Chest loot;
    public int MaxSize;

    public static BoxPack Instance => FindObjectOfType<BoxPack>();

    public void UpdateItemCount(ItemType[] types, int[] counts)
    {
        for (var i = 0; i < types.Length; i++)
            UpdateItemCount(types[i], counts[i]);
    }
}
