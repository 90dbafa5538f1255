/*
 * Recipe data: ingredient types with needed counts, and the result type and amount, one by
 * default.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CraftingRecipe : MonoBehaviour
{
    [Serializable]
    public class Ingredient
    {
        public ItemType type;
        public int count;
    }

    public ItemType result;
    public int resultCount = 1;
    public List<Ingredient> ingredients = new List<Ingredient>();
}
