/*
 * Colors a held potion from its ingredient count minus one, because the brewing station adds the
 * modifier as the last entry.
 */
using UnityEngine;

public class Potion : Holdable
{
    private ColorManager color_manager;
    protected override void StartingAction()
    {
        color_manager = GetComponentInChildren<ColorManager>();
        // Counts 2 to 4 give one to three colors; for example, count 3 shows the first two
        // ingredients.
        if (element.ingredients_count == 2)
        {
            color_manager.UpdateColors_1(element.ingredients[0].element_main_color);
        }
        else if (element.ingredients_count == 3)
        {
            color_manager.UpdateColors_2(element.ingredients[0].element_main_color, element.ingredients[1].element_main_color, 0f, 0.05f);
        }
        else if (element.ingredients_count == 4)
        {
            color_manager.UpdateColors_3(element.ingredients[0].element_main_color, element.ingredients[1].element_main_color, element.ingredients[2].element_main_color, 0f, 0.05f);
        }
    }
}
