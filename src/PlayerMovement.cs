/*
 * Moves a CharacterController in first person. Each frame it copies tuning from
 * PlayerController.instance, tests the ground with a sphere at groundCheck and moves along the
 * input axes relative to its facing. It then applies jump and gravity as a second, vertical move.
 */
using UnityEngine;

public class PlayerMovement : MonoBehaviour
{ 
    [Header("CharacterController")]
    public CharacterController controller;

    [Header("Move speed")]
    float speed;

    [Header("Ground Elements")]
    public Transform groundCheck;
    public LayerMask gorundMask;
    float groundDistance;
    bool isGrounded = false;

    [Header("Gravity")]
    float gravityForce;
    Vector3 velocity;   

    [Header("Jump")]
    float jumpHeight;

    private void Start()
    {
        SetInitialValues();
    }

    void Update()
    {
        // Reread every frame, so changes on PlayerController take effect immediately.
        SetInitialValues();
        isGrounded = Physics.CheckSphere(groundCheck.position, groundDistance, gorundMask);

        if (isGrounded && velocity.y < 0)
        {
            // A small negative value rather than zero keeps the controller pressed onto the ground
            // while grounded.
            velocity.y = -2f;
        }

        float x = Input.GetAxis("Horizontal");
        float z = Input.GetAxis("Vertical");

        Vector3 move = transform.right * x + transform.forward * z;
        controller.Move(move * speed * Time.deltaTime);

        // Jumping is also blocked while the menu canvas is open or dontJump is set.
        if (Input.GetButtonDown("Jump") && isGrounded && !CanvasMenuController.instance.canvasMenuIsOn && !CanvasMenuController.instance.dontJump)                
        {            
            // The speed needed to reach jumpHeight: with 3 and -80 this is sqrt(480), about 21.9.
            velocity.y = Mathf.Sqrt(jumpHeight * -2f * gravityForce);
        }

        // Velocity gains gravity times deltaTime, and the move is scaled by deltaTime again, so
        // the fall accelerates.
        velocity.y += gravityForce * Time.deltaTime;
        controller.Move(velocity * Time.deltaTime);

    }

    private void SetInitialValues () 
    {
        speed = PlayerController.instance.speed;
        groundDistance = PlayerController.instance.groundDistance;
        gravityForce = PlayerController.instance.gravityForce;
        jumpHeight = PlayerController.instance.jumpHeight;
    }
}
