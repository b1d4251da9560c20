using UnityEngine;

/// <summary>
/// The player's body as PlayerControl reads and drives it: ground check, speeds, its own gravity
/// while airborne, and velocity changes.
/// </summary>
public class PlayerBhysics : MonoBehaviour
{
    public Rigidbody playerRb;
    public bool isRolling;
    // The speed along the player's facing; negative when moving backward.
    public float b_normalSpeed;
    public Vector3 Gravity = new Vector3(0f, -20f, 0f);
    [SerializeField] private float groundRayLength = 1.1f;

    // A short ray down from the player's centre that hits any collider.
    public bool Grounded
    {
        get
        {
            RaycastHit hit;
            return Physics.Raycast(new Ray(transform.position, -transform.up), out hit, groundRayLength);
        }
    }

    public float SpeedMagnitude
    {
        get { return playerRb.velocity.magnitude; }
    }

    void Awake()
    {
        playerRb = GetComponent<Rigidbody>();
        // Gravity is applied here, and only while airborne.
        playerRb.useGravity = false;
    }

    void FixedUpdate()
    {
        b_normalSpeed = Vector3.Dot(playerRb.velocity, transform.forward);
        if (!Grounded)
        {
            AddVelocity(Gravity * Time.deltaTime);
        }
    }

    public void AddVelocity(Vector3 force)
    {
        playerRb.velocity += force;
    }
}
