/*
 * Colors a beaker once, when it appears, from the element the player has just spawned.
 */
using UnityEngine;

public class Beaker : Holdable
{
    private ColorManager color_manager;
    protected override void StartingAction()
    {
        color_manager = GetComponentInChildren<ColorManager>();
        // An Essense shows its own main color, and a Mixture shows up to three ingredient colors;
        // other types or counts leave the material as it is.
        if (player.spawned_object_so.type == "Essense")
        {
            color_manager.UpdateColors_1(element.element_main_color);
        }
        else if (player.spawned_object_so.type == "Mixture")
        {
            if (element.ingredients_count == 1)
            {
                color_manager.UpdateColors_1(element.ingredients[0].element_main_color);
            }
            else if (element.ingredients_count == 2)
            {
                color_manager.UpdateColors_2(element.ingredients[0].element_main_color, element.ingredients[1].element_main_color,0f,0.05f);
            }
            else if (element.ingredients_count == 3)
            {
                color_manager.UpdateColors_3(element.ingredients[0].element_main_color, element.ingredients[1].element_main_color, element.ingredients[2].element_main_color, 0f, 0.05f);
            }
        }
    }
}
