/*
 * One shown item: its type, count and owning inventory view.
 */
using UnityEngine;

public class InventoryItem : MonoBehaviour
{
    public ItemType type;
    public int count;
    public Inventory parentInventory;
}
