/*
 * Backpack view tied to PlayerData.InventorySize: each item type removed decrements it, and
 * UpdateEmptyButtons sets emptySlots to InventoryMaxSize minus it.
 */
using UnityEngine;

public class InventoryBackpack : Inventory
{
    public int emptySlots;

    public static InventoryBackpack Instance => FindObjectOfType<InventoryBackpack>();

    // An item that leaves the backpack frees its slot.
    public override void RemoveItem(ItemType type, bool all)
    {
        // Checked before the base removal, so a type that is absent frees no slot.
        if (itemsDictionary.ContainsKey(type))
            GameController.Instance.playerData.InventorySize--;
        base.RemoveItem(type, all);
    }

    public void UpdateEmptyButtons()
    {
        var playerData = GameController.Instance.playerData;
        emptySlots = playerData.InventoryMaxSize - playerData.InventorySize;
    }
}
