/*
 * Turns input actions into interaction and activation events and a movement vector, all gated on
 * the round still running.
 */
using UnityEngine;
using System;
using UnityEngine.InputSystem;

public class InputManagmentScript : MonoBehaviour
{
    [SerializeField] private PlayerMotion player_motion_actions;
    [SerializeField] private GameManager game_manager;

    public event EventHandler OnInteraction;
    public event EventHandler OnActivation;
    private void Start()
    {
        // The serialized value is replaced with a new action set, whose map is enabled here and
        // disabled in OnDestroy.
        player_motion_actions = new PlayerMotion();
        player_motion_actions.BasicMovement.Enable();
        player_motion_actions.BasicMovement.Interaction.performed += FireInteractionEvent;
        player_motion_actions.BasicMovement.Activation.performed += FireActivationEvent;
    }
    private void OnDestroy()
    {
        player_motion_actions.BasicMovement.Disable();
    }
    /// <summary>
    /// The 2D input is normalized and mapped onto the ground plane, so x stays x and y becomes z.
    /// </summary>
    public Vector3 GetMotionDirection()
    {
        if(game_manager.is_runninng)
        {
            Vector2 motion = player_motion_actions.BasicMovement.HorizontalMotion.ReadValue<Vector2>().normalized;
            return new Vector3(motion.x, 0f, motion.y);
        }
        else
        {
            return Vector3.zero;
        }
    }

    private void FireInteractionEvent(InputAction.CallbackContext context)
    {
        if(game_manager.is_runninng)
        {
            OnInteraction?.Invoke(this, EventArgs.Empty);
        }
    }

    private void FireActivationEvent(InputAction.CallbackContext context)
    {
        if (game_manager.is_runninng)
        {
            OnActivation?.Invoke(this, EventArgs.Empty);
        }
    }
}
