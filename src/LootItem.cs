using System;
using System.Collections.Generic;
using UnityEngine;

public class LootItem : MonoBehaviour
{
    [Serializable]
    public class Loot
    {
        public ItemType item;
        public int minCount, maxCount;

        // The odds, in percent, of each unit above minCount.
        public int chance;
    }

    public List<Loot> loot = new List<Loot>();
    public int money;

    public void TakeItem(int index)
    {
        loot.RemoveAt(index);
    }
}
