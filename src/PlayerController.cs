/*
 * Moves the player from input and turns a held attack button into attack requests. In Awake it
 * registers itself as the Player action callbacks. The callbacks store movement and button state.
 * FixedUpdate then applies velocity, sets the animator speed, flips the sprite and asks
 * PlayerCombat for the selected weapon's attack.
 */
using UnityEngine;
using UnityEngine.InputSystem;

[RequireComponent (typeof(Rigidbody2D))]
public class PlayerController : MonoBehaviour, InputSystem_Actions.IPlayerActions
{
    [Header("Player Stats")]
    [SerializeField]public float moveSpeed = 2f;

    private Rigidbody2D rb;
    private Vector2 moveInput;
    private InputSystem_Actions inputActions;
    public Animator anim;
    private SpriteRenderer sr;
    public WeaponType currentWeapon = WeaponType.Sword;

    private bool isAttacking = false; 
    private PlayerCombat playerCombat;

    private void Awake()
    {
        rb = GetComponent<Rigidbody2D>();
        playerCombat = GetComponent<PlayerCombat>();
        anim = GetComponent<Animator>();
        sr = GetComponent<SpriteRenderer>();
        
        //manual input tied to class
        inputActions = new InputSystem_Actions();
        inputActions.Player.SetCallbacks(this);
        inputActions.Player.Enable();
    }

    private void OnDestroy()
    {
        // Without this the actions stay enabled and keep calling into the destroyed player.
        inputActions.Player.Disable();
    }

    public void OnMove(InputAction.CallbackContext context)
    {
        //reads the wasd key
        moveInput = context.ReadValue<Vector2>();
    }

    public void OnAttack(InputAction.CallbackContext context)
    {
        //tracks if attack button is held down
        if (context.started)
        {
            // started and canceled bracket the press, so isAttacking stays true for as long as the
            // button is held.
            isAttacking = true; 
        }

        if (context.canceled)
        {
            isAttacking = false;
        }
    }

    public void OnSwapWeapon(InputAction.CallbackContext context)
    {
        // Only the performed phase switches weapons, so one key press changes the weapon once.
        if (!context.performed)
            return;

        // The key's control name picks the weapon. Any other key bound to this action is logged
        // and leaves the weapon unchanged.
        string keyName = context.control.name;

        //alternative is to use if statements
        switch (keyName)
        {
            case "1":
                currentWeapon = WeaponType.Sword;
                Debug.Log("Sword Selected");
            break;

            case "2":
                currentWeapon = WeaponType.Bow;
                Debug.Log("Bow Selected");
            break;

            case "3":
                currentWeapon = WeaponType.Magic;
                Debug.Log("Magic Selected");
            break;

            default:
                Debug.Log("Incorrect Key Press" + keyName);
            break;
        }
    }

    private void FixedUpdate()
    {
        // While GameManager reports the player dead, movement and attacks stop and the walk
        // animation is held at speed 0.
        if (GameManager.Instance.isDead)
        {
            rb.linearVelocity = Vector2.zero;
            anim.SetFloat("Speed", 0);
            return;
        }

        //makes movement fps independent
        rb.linearVelocity = moveInput * moveSpeed; 
        anim.SetFloat("Speed", rb.linearVelocity.magnitude);

        // With no horizontal input, the sprite keeps its last facing.
        if(moveInput.x > 0)
        {
            sr.flipX = false;
        }
        if(moveInput.x < 0)
        {
            sr.flipX = true;
        }

        // An attack is requested every physics step while the button is held; PlayerCombat's
        // cooldowns decide which requests fire.
        if (isAttacking)
        {
            switch (currentWeapon)
            {
                case WeaponType.Sword:
                    playerCombat.FireSword();
                break;
                
                case WeaponType.Bow:
                    playerCombat.FireBow();
                break;

                case WeaponType.Magic:
                    playerCombat.CastSpell();
                break;
            }
        }
    }
}
