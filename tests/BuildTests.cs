/*
 * Checks crafting, building placement and the recipe windows, each test driving the game both by
 * direct calls and by Program.Press commands and reading stack sizes through Count. The crafting
 * test shows the result is added before the ingredients are spent, so a full backpack makes the
 * whole craft fail without cost. The building test follows a campfire from use, through the
 * placement buttons, to either a confirmed placement or a cancel.
 */
using UnityEngine;
using Xunit;

public class BuildTests : GameTest
{
    [Fact]
    public void CraftingAddsTheResultBeforeSpendingTheIngredients()
    {
        var recipe = Program.Named("CampfireRecipe").GetComponent<CraftingRecipe>();
        game.LootTheItem(ItemType.Wood, 3);
        game.LootTheItem(ItemType.Stone, 1);
        // Three wood and one stone already fill two slots, and the maximum of three leaves no room
        // for the campfire as a third type. The craft is refused and the expected counts (0, 3, 1)
        // show nothing was spent.
        game.playerData.InventoryMaxSize = 3;
        game.CraftItem(recipe);
        Assert.Equal((0, 3, 1), (Count(ItemType.Campfire), Count(ItemType.Wood), Count(ItemType.Stone)));
        Assert.Contains("My inventory is full", LootJournal.Instance.messages);

        // With a fourth slot the campfire fits, and only after it lands are all three wood and the
        // stone spent, giving (1, 0, 0).
        game.playerData.InventoryMaxSize = 4;
        Program.Press("CraftItem CampfireRecipe");
        Assert.Equal((1, 0, 0), (Count(ItemType.Campfire), Count(ItemType.Wood), Count(ItemType.Stone)));
        Assert.Contains("analytics: Craft Item = Campfire", log.ToString());
    }

    [Fact]
    public void ABuildingIsPlacedInFrontOfThePlayerOrCancelled()
    {
        var creator = game.creator;
        game.LootTheItem(ItemType.Campfire, 2);
        game.inventorypanel.SetActive(true);
        Program.Press("UseItem 4");
        // Right after use, the preview sits at the expected y and build mode while its buttons
        // show, the inventory panel closes and no campfire is spent yet.
        Assert.Equal((-1000f, 1), (creator.obj.transform.position.y, creator.buildMode));
        Assert.True(creator.btnCreator.activeSelf && creator.btnCreatorCancel.activeSelf && creator.slider.activeSelf);
        Assert.False(game.inventorypanel.activeSelf);
        Assert.Equal(2, Count(ItemType.Campfire));
        Program.Press("Creator.BtnCreate");
        // Confirming places the object one unit ahead on z, and only now is one campfire taken.
        Assert.Equal("(0.00, 0.00, 1.00)", creator.obj.transform.position.ToString());
        Assert.Equal(1, Count(ItemType.Campfire));
        Assert.False(creator.btnCreator.activeSelf || creator.btnCreatorCancel.activeSelf || creator.slider.activeSelf);

        game.UseItem(4);
        var cancelled = creator.obj;
        creator.BtnCancel();
        // Unity's overloaded == reports the cancelled preview as null once destroyed, and
        // cancelling costs no campfire.
        Assert.True(cancelled == null);
        Assert.Equal(1, Count(ItemType.Campfire));
        Assert.False(creator.btnCreatorCancel.activeSelf);
    }

    [Fact]
    public void OpenRecipeWindowsFollowTheBackpack()
    {
        game.LootTheItem(ItemType.Wood, 3);
        Assert.Null(RecipesWindow.Instance);
        Assert.Empty(Program.Named("RecipeDetails").GetComponent<RecipeDetails>().counts);

        Program.Press("RecipesWindow.SetActive True");
        // The windows only track loot changes while open: before this the details list is empty.
        Program.Press("RecipeDetails.SetActive True");
        game.LootTheItem(ItemType.Stone, 1);
        Assert.Equal(new[] {3, 1}, RecipeDetails.Instance.counts);
        Assert.Single(RecipesWindow.Instance.available);
        // Wood drops from 3 to 2, below what the campfire recipe took in the first test, so
        // nothing is craftable any more.
        game.ConsumeItem(ItemType.Wood);
        Assert.Equal(new[] {2, 1}, RecipeDetails.Instance.counts);
        Assert.Empty(RecipesWindow.Instance.available);
    }
}
