/*
 * Discards whatever the interacting player holds; empty hands do nothing.
 */
using UnityEngine;

public class FirePlace : Interactable
{
    protected override void FirePlayerInteraction()
    {
        if(!player.is_free())
        {
            player.Clear();
        }
    }
}
