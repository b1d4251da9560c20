/*
 * Yaws the player's Rigidbody each physics step from horizontalInput, which other code writes into
 * the public fields. Start resolves the camera, PlayerControl and the Rigidbody on the player
 * object, and FixedUpdate calls Turn.
 */
using UnityEngine;

public class RootMotion : MonoBehaviour

{
    public Vector3 movementInput;
    public bool applyRootMotion;
    public float verticalInput;
    public float horizontalInput;
    private Transform playerTransform;
    public AnimationCurve RunSpeedCurve;
    private bool perform180Turn;
    private bool turned180;
    public bool walking;
    private Rigidbody playerRb;
    private bool move;
    private Animator animator;
    public float cameraRot;
    public PlayerControl player;
    public Transform playerCamera;
    public float InitialLerpedInput;
    public float moveSpeed = 5f;
    bool facingForward = true;

    private void Start()
    {
        playerCamera = playerCamera.GetComponent<Transform>();
         player = player.GetComponent<PlayerControl>();
        playerRb = player.GetComponent<Rigidbody>();
        RunSpeedCurve = new AnimationCurve();
    }
    
  

    void FixedUpdate()
    {
        Turn();
    }

    private void Turn()
    {
        Vector3 playerInput = new Vector3(horizontalInput, 0, verticalInput);
        Vector3 directionToMove = new Vector3(playerInput.x, 0, playerInput.x);
        // The yaw rate is horizontalInput times 90 degrees per second: input 1 with a 0.02 s step
        // turns 1.8 degrees per step. Turning also needs walking set, and vertical input alone
        // gives the identity rotation, so nothing turns.
        Quaternion deltaRotation = Quaternion.Euler(new Vector3(0, playerInput.x, 0) * 90 * Time.fixedDeltaTime);
        if(playerInput != Vector3.zero && walking)
        {
              playerRb.MoveRotation(playerRb.rotation * deltaRotation);
        }
    }
}
