/*
 * Data asset naming a recipe and listing the elements that CheckRecipe expects.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "New Recipe", menuName = "Recipe")]
public class RecipeSO : ScriptableObject
{
    public string recipe_name;
    public List<ElementSO> ingredients;
}
