/*
 * Covers how loot objects enter and leave the player's range, how harvesting a tree pays out over
 * a slowed-down wait, what a full backpack leaves behind, and how a chest opens a paused box
 * screen and takes back what is left in it. Ranges and buttons are read from GameController fields
 * after each call, so each assertion checks the state one call leaves behind.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LootTests : GameTest
{
    /// <summary>
    /// Looked up again on every use, so it reflects the current scene object.
    /// </summary>
    private LootItem Tree => Program.Named("Tree").GetComponent<LootItem>();

    [Fact]
    public void LootInRangeShowsTheButton()
    {
        var tree = Tree.GetComponent<Collider>();
        Program.Press("ProcessLoot Tree True");
        Program.Press("ProcessLoot Chest True");
        // Entering then leaving the chest leaves only the tree in range.
        Program.Press("ProcessLoot Chest False");
        Assert.Equal(new[] {tree}, game.lootsInRange);
        Assert.True(game.btnLoot.activeSelf);
        game.ProcessLoot(tree, false);
        Assert.Empty(game.lootsInRange);
        Assert.False(game.btnLoot.activeSelf);
        // A tree with no loot left does not show the button even when it enters the range.
        Tree.loot.Clear();
        game.ProcessLoot(tree, true);
        Assert.False(game.btnLoot.activeSelf);
    }

    [Fact]
    public void HarvestingTakesTheLootAndTheMoney()
    {
        var tree = Tree;
        (tree.loot[0].chance, tree.loot[1].chance) = (100, 0);
        game.ProcessLoot(tree.GetComponent<Collider>(), true);
        var start = Time.realtimeSinceStartup;
        Program.Press("WantToLootTheItem");
        // One frame in, time is slowed to 0.01 while the harvest runs.
        Engine.Frame();
        Assert.Equal(0.01f, Time.timeScale);
        Program.RunFrames();
        // The wait is measured in real time, between 1.5 and 2.5 seconds, since game time barely
        // moves at that scale.
        Assert.InRange(Time.realtimeSinceStartup - start, 1.5f, 2.5f);
        // After the harvest, time is back to 1, the score is 5, the tree's money is taken, all its
        // loot entries are used up and the button hides.
        Assert.Equal((1f, 5, 0), (Time.timeScale, game.playerData.scores, tree.money));
        Assert.Equal((3, 0, 0), (Count(ItemType.Wood), Count(ItemType.Stone), tree.loot.Count));
        Assert.False(game.btnLoot.activeSelf);
    }

    [Fact]
    public void AFullBackpackLeavesNewItemsInTheLoot()
    {
        var tree = Tree;
        game.LootTheItem(ItemType.Stone, 1);
        // Setting the maximum to the current slot count makes any new type unfit.
        game.playerData.InventoryMaxSize = game.playerData.InventorySize;
        game.ProcessLoot(tree.GetComponent<Collider>(), true);
        game.LootTheItem();
        // The wood that did not fit stays as the tree's only loot entry and the button stays up.
        Assert.Equal(ItemType.Wood, Assert.Single(tree.loot).item);
        Assert.Contains("Inventory is full", LootJournal.Instance.messages);
        Assert.True(game.btnLoot.activeSelf);
    }

    [Fact]
    public void PlainAndDestroyedObjectsLeaveTheRange()
    {
        var stick = new GameObject("stick", typeof(Collider)).GetComponent<Collider>();
        var gone = new GameObject("gone", typeof(Collider)).GetComponent<Collider>();
        game.ProcessLoot(gone, true);
        game.ProcessLoot(stick, true);
        Object.Destroy(gone.gameObject);
        // The first call drops the plain collider, which has no loot, and the second drops the
        // destroyed one, after which the range is empty and the button hides.
        game.LootTheItem();
        Assert.DoesNotContain(stick, game.lootsInRange);
        game.LootTheItem();
        Assert.Empty(game.lootsInRange);
        Assert.False(game.btnLoot.activeSelf);
    }

    [Fact]
    public void AChestOpensPausedAndTakesBackWhatIsLeft()
    {
        var chest = Program.Named("Chest").GetComponent<Chest>();
        game.LootTheItem(ItemType.Wood, 2);
        game.ProcessLoot(chest.GetComponent<Collider>(), true);
        game.LootTheItem();
        // Opening the chest stops time, swaps the playing panel for the box panel and hides the
        // loot button.
        Assert.True(Time.timeScale == 0 && game.weaponController.BoxPanel.activeSelf);
        Assert.False(game.weaponController.playingPanel.activeSelf || game.btnLoot.activeSelf);
        Assert.Equal(new[] {2, 1}, new[] {ItemType.AntiRad, ItemType.Jacket}.Select(t => BoxPack.Instance.itemsDictionary[t].count));
        Assert.Equal(2, InventoryBackpackBox.Instance.itemsDictionary[ItemType.Wood].count);

        BoxPack.Instance.UpdateItemCount(ItemType.Stone, 4);
        // Handing back writes the box contents into the chest's loot in the order AntiRad, Stone,
        // Jacket, with each count as maxCount, and empties both box inventories.
        Program.Press("poot2backpack");
        Assert.Equal(new[] {ItemType.AntiRad, ItemType.Stone, ItemType.Jacket}, chest.loot.Select(l => l.item));
        Assert.Equal(new[] {2, 4, 1}, chest.loot.Select(l => l.maxCount));
        Assert.Empty(BoxPack.Instance.itemsDictionary.Keys.Concat(InventoryBackpackBox.Instance.itemsDictionary.Keys));

        chest.loot.Clear();
        // A chest with no loot left is destroyed after the round trip, so == null holds.
        game.Loot2backpack(chest);
        game.poot2backpack();
        Assert.True(chest == null);
    }
}
