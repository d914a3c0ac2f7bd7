using UnityEngine.InputSystem;

/// <summary>
/// The project's input actions, as the Input System generates them from the actions asset.
/// </summary>
public class PlayerMotion
{
    public BasicMovementActions BasicMovement { get; } = new BasicMovementActions();

    public class BasicMovementActions
    {
        public InputAction HorizontalMotion { get; } = new InputAction("HorizontalMotion", "w", "s", "a", "d");
        public InputAction Interaction { get; } = new InputAction("Interaction", "e");
        public InputAction Activation { get; } = new InputAction("Activation", "f");

        public void Enable()
        {
            HorizontalMotion.Enable();
            Interaction.Enable();
            Activation.Enable();
        }

        public void Disable()
        {
            HorizontalMotion.Disable();
            Interaction.Disable();
            Activation.Disable();
        }
    }
}
