using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class RecipesWindow : MonoBehaviour
{
    public List<CraftingRecipe> recipes = new List<CraftingRecipe>();

    // The recipes that the backpack can craft now.
    public List<CraftingRecipe> available = new List<CraftingRecipe>();

    // Null while the window is not open.
    public static RecipesWindow Instance => FindObjectOfType<RecipesWindow>();

    public void UpdateAvailability()
    {
        var backpack = InventoryBackpack.Instance.itemsDictionary;
        available = recipes.Where(r => r.ingredients.All(i => backpack.ContainsKey(i.type) && backpack[i.type].count >= i.count))
            .ToList();
    }
}
