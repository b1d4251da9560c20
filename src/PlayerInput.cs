using UnityEngine.InputSystem;

/// <summary>
/// The player's actions as the Input System generates them from the actions asset: WASD moves,
/// Space jumps, double jumps and wall jumps, F held flies.
/// </summary>
public class PlayerInput
{
    public GamePlayActions GamePlay = new GamePlayActions();

    public void Enable()
    {
        GamePlay.Enable();
    }

    public void Disable()
    {
        GamePlay.Disable();
    }

    public class GamePlayActions
    {
        public InputAction Movement = new InputAction("Movement");
        public InputAction Jump = new InputAction("Jump", "<Keyboard>/space");
        public InputAction DoubleJump = new InputAction("DoubleJump", "<Keyboard>/space");
        public InputAction WallJump = new InputAction("WallJump", "<Keyboard>/space");
        // On its own key, so that releasing Space never resets the flight.
        public InputAction Fly = new InputAction("Fly", "<Keyboard>/f");

        public GamePlayActions()
        {
            Movement.AddCompositeBinding("2DVector")
                .With("Up", "<Keyboard>/w")
                .With("Down", "<Keyboard>/s")
                .With("Left", "<Keyboard>/a")
                .With("Right", "<Keyboard>/d");
        }

        InputAction[] All
        {
            get { return new[] { Movement, Jump, DoubleJump, WallJump, Fly }; }
        }

        public void Enable()
        {
            foreach (InputAction action in All)
            {
                action.Enable();
            }
        }

        public void Disable()
        {
            foreach (InputAction action in All)
            {
                action.Disable();
            }
        }
    }
}
