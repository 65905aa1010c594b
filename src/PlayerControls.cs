using UnityEngine.InputSystem;

/// <summary>
/// The camera's input actions, in the shape of the class that Unity generates from an input-actions
/// asset: one Player map with Move (Vector2), Rotate and Elevate (float).
/// </summary>
public class PlayerControls {
    public PlayerActions Player { get; } = new PlayerActions();

    public class PlayerActions {
        public InputAction Move { get; } = new InputAction("Move");
        public InputAction Rotate { get; } = new InputAction("Rotate");
        public InputAction Elevate { get; } = new InputAction("Elevate");

        public void Enable() {
            Move.Enable();
            Rotate.Enable();
            Elevate.Enable();
        }

        public void Disable() {
            Move.Disable();
            Rotate.Disable();
            Elevate.Disable();
        }
    }
}
