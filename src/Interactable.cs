/*
 * Base for station parts: in Awake it subscribes to the enclosing WorkStationScript's events, and
 * on each event it stores the player passed in before calling the subclass hook.
 */
using UnityEngine;

public class Interactable : MonoBehaviour
{
    private WorkStationScript parent;
    protected PlayerControlsScript player;
    private void Awake()
    {
        // A WorkStationScript must exist on this object or on a parent.
        parent = GetComponentInParent<WorkStationScript>();
        parent.OnInteraction += InteractWithPlayer;
        parent.OnActivation += Activate;
    }

    private void InteractWithPlayer(PlayerControlsScript player)
    {
        this.player = player;
        FirePlayerInteraction();
    }

    private void Activate(PlayerControlsScript player)
    {
        this.player = player;
        FireActivation();
    }

    protected virtual void FirePlayerInteraction()
    {
        Debug.LogError("Interact_with_player Not Set");
    }

    protected virtual void FireActivation() { }
}
