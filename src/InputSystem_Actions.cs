using UnityEngine.InputSystem;

/// <summary>
/// Wrapper for the game's input actions, in the shape the Input System generates: the Player map
/// with Move (W/A/S/D), Attack (left mouse button) and SwapWeapon (keys 1, 2 and 3).
/// </summary>
public class InputSystem_Actions
{
    private readonly InputActionMap m_Player;
    private readonly InputAction m_Player_Move;
    private readonly InputAction m_Player_Attack;
    private readonly InputAction m_Player_SwapWeapon;

    public InputSystem_Actions()
    {
        m_Player = new InputActionMap("Player");
        m_Player_Move = m_Player.AddAction("Move", InputActionType.Value);
        m_Player_Move.AddCompositeBinding("2DVector")
            .With("Up", "<Keyboard>/w")
            .With("Down", "<Keyboard>/s")
            .With("Left", "<Keyboard>/a")
            .With("Right", "<Keyboard>/d");
        m_Player_Attack = m_Player.AddAction("Attack", InputActionType.Button, "<Mouse>/leftButton");
        m_Player_SwapWeapon = m_Player.AddAction("SwapWeapon", InputActionType.Button);
        m_Player_SwapWeapon.AddBinding("<Keyboard>/1");
        m_Player_SwapWeapon.AddBinding("<Keyboard>/2");
        m_Player_SwapWeapon.AddBinding("<Keyboard>/3");
    }

    public PlayerActions Player => new PlayerActions(this);

    public struct PlayerActions
    {
        private readonly InputSystem_Actions m_Wrapper;

        public PlayerActions(InputSystem_Actions wrapper)
        {
            m_Wrapper = wrapper;
        }

        public void Enable()
        {
            m_Wrapper.m_Player.Enable();
        }

        public void Disable()
        {
            m_Wrapper.m_Player.Disable();
        }

        public void SetCallbacks(IPlayerActions instance)
        {
            m_Wrapper.m_Player_Move.started += instance.OnMove;
            m_Wrapper.m_Player_Move.performed += instance.OnMove;
            m_Wrapper.m_Player_Move.canceled += instance.OnMove;
            m_Wrapper.m_Player_Attack.started += instance.OnAttack;
            m_Wrapper.m_Player_Attack.performed += instance.OnAttack;
            m_Wrapper.m_Player_Attack.canceled += instance.OnAttack;
            m_Wrapper.m_Player_SwapWeapon.started += instance.OnSwapWeapon;
            m_Wrapper.m_Player_SwapWeapon.performed += instance.OnSwapWeapon;
            m_Wrapper.m_Player_SwapWeapon.canceled += instance.OnSwapWeapon;
        }
    }

    public interface IPlayerActions
    {
        void OnMove(InputAction.CallbackContext context);
        void OnAttack(InputAction.CallbackContext context);
        void OnSwapWeapon(InputAction.CallbackContext context);
    }
}
