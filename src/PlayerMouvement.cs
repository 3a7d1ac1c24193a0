/*
 * Drives a CharacterController from input-system callbacks. The On methods only store the latest
 * input, and Update turns it into movement, facing, jumps and gravity each frame. The attack flags
 * are public so the raycast scripts can read them.
 */
using UnityEngine;
using UnityEngine.InputSystem;

[RequireComponent(typeof(CharacterController))]
public class PlayerMouvement : MonoBehaviour
{
    private CharacterController controller;
    private Vector3 playerVelocity;

    [SerializeField] private float playerSpeed = 2.0f;
    [SerializeField] private float jumpHeight = 1.0f;
    [SerializeField] private float gravityValue = -9.81f;

    private bool groundedPlayer;
    private Vector2 mouvementInput = Vector2.zero;
    private bool jumped;
    public bool attack;
    public bool attack1;


    private void Start()
    {
        controller = gameObject.GetComponent<CharacterController>();
    }

    public void OnMove(InputAction.CallbackContext context)
    {
        mouvementInput = context.ReadValue<Vector2>();
    }

    public void OnJump(InputAction.CallbackContext context)
    {
        jumped = context.action.triggered;
    }

    public void OnAttack(InputAction.CallbackContext context)
    {
        attack = context.action.triggered;
        Debug.Log(attack + " attack P1");
    }

    public void OnAttack1(InputAction.CallbackContext context)
    {
        attack1 = context.action.triggered;
        Debug.Log(attack1 + "attack P2");
    }


    // Update is called once per frame
    void Update()
    {
        groundedPlayer = controller.isGrounded;
        // Resetting only downward speed while grounded stops gravity from piling up when standing,
        // so walking off a ledge starts the fall at zero.
        if (groundedPlayer && playerVelocity.y < 0)
        {
            playerVelocity.y = 0f;
        }

        Vector3 move = new Vector3(mouvementInput.x, 0, mouvementInput.y);
        // The stick maps onto the XZ plane, so a fully tilted stick with magnitude 1 moves
        // playerSpeed units per second.
        controller.Move(move * Time.deltaTime * playerSpeed);

        if (move != Vector3.zero)
        {
            gameObject.transform.forward = move;
        }

        // Changes the height position of the player..
        if (jumped && groundedPlayer)
        {
            // Launch speed is sqrt(jumpHeight * -3 * gravity); with the defaults that is sqrt(1 *
            // -3 * -9.81), about 5.42 units per second upward.
            playerVelocity.y += Mathf.Sqrt(jumpHeight * -3.0f * gravityValue);
        }

        playerVelocity.y += gravityValue * Time.deltaTime;
        controller.Move(playerVelocity * Time.deltaTime);
    }
}
