/// <summary>
/// A LootItem with a capacity figure; SelfDistruction destroys its own game object.
/// </summary>
public class Chest : LootItem
{
    public int maxCapacitySize;

    public void SelfDistruction()
    {
        Destroy(gameObject);
    }
}
