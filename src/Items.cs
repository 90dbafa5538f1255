/*
 * Shared enums and the serializable item records: base stats with name and sprite, food that
 * restores values when eaten, and clothes with a slot and stat bonuses.
 */
using System;
using UnityEngine;

public enum GameState
{
    Play, Pause
}

public enum ItemType
{
    Fists, AntiRad, Wood, Stone, Campfire, Jacket, SmallBag, BigBag
}

public enum Slot
{
    head, body, hand, lags, steps, bag
}

[Serializable]
public class ItemStats
{
    public ItemType type;
    public string name;
    public Sprite inventoryItemSprite;

    //только у построек
    public GameObject prefab;
    /// <summary>
    /// Left at 0 in the item table for everything but Campfire.
    /// </summary>
    public int buildMode;
}

[Serializable]
public class FoodStats : ItemStats
{
    // What eating it restores.
    public float AddHealth, AddEnergy, AddWarm;
}

[Serializable]
public class ClothesStats : ItemStats
{
    public Slot slot;
    public float AddHealth, AddEnergy, AddWarm, WarmCoaf;
    public int BagSlotAdd;
}
