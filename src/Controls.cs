using UnityEngine.InputSystem;

// Unity generates this from the input actions asset; here only the Player map is written out.
public class Controls
{
    public PlayerActions Player = new PlayerActions();

    public class PlayerActions
    {
        public InputAction MovementDir = new InputAction();
    }

    /// <summary>
    /// Must run first, or the action reads no movement.
    /// </summary>
    public void Enable()
    {
        Player.MovementDir.Enable();
    }
}
