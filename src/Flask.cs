/*
 * Gives a player with free hands the flask element set in the inspector.
 */
using UnityEngine;

public class Flask : Interactable
{
    [SerializeField] private ElementSO flask;
    protected override void FirePlayerInteraction()
    {
        if (player.is_free())
        {
            player.Hold(flask);
        }
    }
}
