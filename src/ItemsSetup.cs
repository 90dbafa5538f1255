/*
 * Holds the item table and, once Awake has run, a lookup by type; GetName reads that lookup, so
 * calling it before Awake throws.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ItemsSetup : MonoBehaviour
{
    // The item table. Art is a blank placeholder: a sprite, and a buildable's prefab, named after the item.
    public List<ItemStats> items = new List<ItemStats>
    {
        new ItemStats {type = ItemType.Fists, name = "Fists"},
        new FoodStats {type = ItemType.AntiRad, name = "AntiRad", AddHealth = 20, AddEnergy = 10},
        new ItemStats {type = ItemType.Wood, name = "Wood"},
        new ItemStats {type = ItemType.Stone, name = "Stone"},
        new ItemStats {type = ItemType.Campfire, name = "Campfire", buildMode = 1},
        new ClothesStats {type = ItemType.Jacket, name = "Jacket", slot = Slot.body, AddHealth = 10, AddWarm = 20, WarmCoaf = 0.5f},
        new ClothesStats {type = ItemType.SmallBag, name = "Small bag", slot = Slot.bag, BagSlotAdd = 4},
        new ClothesStats {type = ItemType.BigBag, name = "Big bag", slot = Slot.bag, BagSlotAdd = 8, AddEnergy = 10}
    };

    public Dictionary<ItemType, ItemStats> itemsDictionary;

    public static ItemsSetup Instance => FindObjectOfType<ItemsSetup>();

    private void Awake()
    {
        // Overwrites any inspector sprite, for every entry.
        foreach (var item in items)
            item.inventoryItemSprite = new Sprite {name = item.name};
        // The table must hold a Campfire entry, or Find returns null and this assignment throws.
        items.Find(i => i.type == ItemType.Campfire).prefab = new GameObject("Campfire");
        // ToDictionary throws on a repeated type, so each ItemType may be listed only once; types
        // left out of the table can't be looked up.
        itemsDictionary = items.ToDictionary(i => i.type);
    }

    public string GetName(ItemType type)
    {
        return itemsDictionary[type].name;
    }
}
