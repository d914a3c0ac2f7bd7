/*
 * Base for held objects: on Start it takes the player and the element they spawned, then runs the
 * subclass setup.
 */
using UnityEngine;

public class Holdable : MonoBehaviour
{
    protected ElementSO element;
    protected PlayerControlsScript player;
    private void Start()
    {
        player = PlayerControlsScript.Player;
        element = player.spawned_object_so;
        StartingAction();
    }

    protected virtual void StartingAction()
    {
        Debug.Log("Starting Action Was Not Set Proberly");
    }
}
