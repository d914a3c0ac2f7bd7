/*
 * Sells a held Potion by passing it to CheckRecipe; the player keeps it when no open recipe
 * matches.
 */
using UnityEngine;

public class SellingPortal : Interactable
{
    [SerializeField] private GameManager game_manager;
    protected override void FirePlayerInteraction()
    {
        if(!player.is_free() && player.spawned_object_so.type == "Potion")
        {
            if (game_manager.CheckRecipe(player.spawned_object_so))
            {
                player.Clear();
            }
        }
    }
}
