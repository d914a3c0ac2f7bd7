/*
 * Gives a player with free hands the mushroom element set in the inspector.
 */
using UnityEngine;

public class Mushroom : Interactable
{
    [SerializeField] private ElementSO mushroom;
    protected override void FirePlayerInteraction()
    {
        if (player.is_free())
        {
            player.Hold(mushroom);
        }
    }
}
