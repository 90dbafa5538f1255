using UnityEngine;

// Places a new building: it holds the object until the player confirms or cancels.
public class Creator : MonoBehaviour
{
    public GameObject obj;
    public ItemType objtype;
    public int buildMode;

    public GameObject btnCreator, btnCreatorCancel, slider;

    public void UpdateObj2(GameObject go, int buildMode)
    {
        obj = go;
        this.buildMode = buildMode;
    }

    // Confirm: the object goes on the ground in front of the player, and one item is spent.
    public void BtnCreate()
    {
        var player = GameController.Instance.playerController.transform;
        if (Physics.Raycast(player.position + player.forward, Vector3.down, out var hit))
            obj.transform.position = hit.point;
        GameController.Instance.ConsumeItem(objtype);
        HideControls();
    }

    public void BtnCancel()
    {
        Destroy(obj);
        HideControls();
    }

    private void HideControls()
    {
        btnCreator.SetActive(false);
        btnCreatorCancel.SetActive(false);
        slider.SetActive(false);
    }
}
