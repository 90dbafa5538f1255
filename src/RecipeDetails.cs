using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class RecipeDetails : MonoBehaviour
{
    public CraftingRecipe recipe;

    // How many of each ingredient the backpack holds, in the recipe's order.
    public List<int> counts = new List<int>();

    // Null while the window is not open.
    public static RecipeDetails Instance => FindObjectOfType<RecipeDetails>();

    public void UpdateCount()
    {
        var backpack = InventoryBackpack.Instance.itemsDictionary;
        counts = recipe.ingredients.Select(i => backpack.ContainsKey(i.type) ? backpack[i.type].count : 0).ToList();
    }
}
