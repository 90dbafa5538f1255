using UnityEngine;
using UnityEngine.UI;

// A slot of the character screen, showing what is worn there.
public class ArmoryItemSprite : MonoBehaviour
{
    public Sprite sprite;
    public ItemType Type;
    public Image image;

    public void UpdateSprites()
    {
        image.sprite = sprite;
    }
}
