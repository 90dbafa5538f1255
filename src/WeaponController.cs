/*
 * Holds three panels and the item type in hand; closing the inventory hides inventoryPanel and
 * shows playingPanel.
 */
using UnityEngine;

public class WeaponController : MonoBehaviour
{
    public GameObject BoxPanel;
    public GameObject playingPanel;
    public GameObject inventoryPanel;

    public ItemType weaponInHand;

    public void CloseInventory()
    {
        inventoryPanel.SetActive(false);
        playingPanel.SetActive(true);
    }

    public void ChangeWeaponTo(ItemType type)
    {
        weaponInHand = type;
    }
}
