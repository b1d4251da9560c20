/*
 * Drives a player character on a Rigidbody. Update samples keys and axes and steps the jump,
 * flight, push and throw flags. FixedUpdate then sets global gravity, applies forward force and
 * yaw from the sampled axes, charges a spin dash when one is active and raycasts for ground. That
 * grounded result picks the next Update's branch: ground actions such as jumping and throwing
 * bombs, or airborne flight, where flytime drains. Trigger callbacks arm pushing of PushPull
 * objects, which are parented to the player while W is held, and T sends the shield around a
 * closed path when it has a parent.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TailsTest : MonoBehaviour
{
    #region Variable Declarations
    public bool push = false ;
    public bool pull = false;
    public GameObject pushObject;
    [SerializeField] private float speed = 4f;
    [SerializeField] private float rotationSpeed = 80f;
    [SerializeField] private float gravity = 9.8f;
    [SerializeField] private float flightDuration = 5f;
    [SerializeField] private float distance = 18.0f;
    [SerializeField] private float width = 1.0f;
    [SerializeField] private float time = 2f;
    [SerializeField] private float jumpForce = 15f;
    [SerializeField] private Vector3 moveDirection = Vector3.zero;
    [SerializeField] private Animator anim; // Animator reference
    [SerializeField] private InputBindings[] inputBindings;
    [SerializeField] private Transform groundCheckObject;
    [SerializeField] private LayerMask groundLayer;
    [SerializeField] private LayerMask climbableLayer;
    [SerializeField] private float groundCheckRadius;
    private float savedSpeed;
    private float savedRotation;
    [Header("Bomb Settings")]
    [SerializeField] private GameObject bombObject;
    private bool isRolling = false;
    [Header("SpinDash Settings")]
    [SerializeField] private float SpinDashChargingSpeed = 0.3f;
    [SerializeField] private float MinimunCharge = 10;
    [SerializeField] private float MaximunCharge = 100;
    [SerializeField] private float SpinDashStillForce = 20;
    private bool isSpinDashing = false;
    private float charge;
    CharacterController controller;
    float rot = 0f;
    public bool grounded = false;
    [SerializeField] private bool climbing =false;

    [Header("Sheild Setup")]
    [SerializeField]  private Transform handTransform; // Reference to the player's hand
    [SerializeField] private GameObject sheild; // Reference to the sheild 
    [SerializeField] private Vector3 direction = Vector3.forward;
    private Vector3 pos;
    [SerializeField] private float verticalVelocity = 0.0f;
    [SerializeField] private float pushForce;
    #endregion
    
    #region Unity Method
    void Start()
    {
        anim = GetComponent<Animator>();
        // The inspector's groundCheckObject and both masks are overwritten: the checker is the
        // first object found with that tag, and the masks come from the layers named Ground and
        // Climbable.
        groundCheckObject = GameObject.FindGameObjectWithTag(TAGS.GROUNDcHECKER).transform;
        
        groundLayer = LayerMask.GetMask("Ground");
        climbableLayer = LayerMask.GetMask("Climbable");
        
        charge = 0f;
        playerRb = GetComponent<Rigidbody>();
        controller = GetComponent<CharacterController>();
        // Starting speed and turn rate are saved so pushing can replace them and releasing W can
        // restore them.
        savedSpeed = speed;
        savedRotation = rotationSpeed;
    }

    public void ResetSpinDash()
    {
        charge = 0;
    }
    

    void Update()

    {
        verticalInput = Input.GetAxisRaw("Vertical");
        horizontalInput = Input.GetAxisRaw("Horizontal");
        if(Input.GetKey(KeyCode.W) && push)
        {
            canJump = false;
            // While W is held speed becomes pushForce and turning stops; the pushed object is
            // parented to the player so it moves with it.
            speed = pushForce;
            rotationSpeed = 0;
            anim.SetBool("Push", true);
            pushObject.transform.parent = this.transform;
        }
        if(Input.GetKeyUp(KeyCode.W) && push)
        {
            canJump = true;
            rotationSpeed = savedRotation;
            speed = savedSpeed;
            anim.SetBool("Push", false);
            pushObject.transform.parent = null;
            // The object is unparented and forgotten, so pushing again needs a new PushPull
            // trigger entry.
            pushObject = null;
            push = false;
        }
        if (grounded)
        {
            if (Input.GetKeyDown(KeyCode.T))
            {
                ThrowBomb();
            }
            canJump = true;

            anim.SetBool("Jump", false);
            anim.SetBool("Falling", false);
            
            if (Input.GetKeyDown(KeyCode.Space) && canJump == true && jumped == false)
            {
                Jump();
                canJump = false;
                jumped = true;
                
            }
            if (Input.GetKeyDown(KeyCode.Space) && jumped == true && canJump ==false)
            {
                Fly();
                ISFlying = true;
                jumped = false;
            }
            // Releasing Space on the ground with jumped clear ends flight and refills flytime to
            // resettime.
            if (Input.GetKeyUp(KeyCode.Space) && jumped ==false)
            {
                anim.SetBool("CanFly", false);
                ISFlying = false;
                flytime = resettime;
               
            }
         

        }
       

        if (!grounded)
        {
            if (ISFlying)
            {
                // Example: flytime 5 and reducetime 1 allow extra Jump flaps for about 5 s; with
                // reducetime 0, flytime never drains.
                flytime -= reducetime * Time.deltaTime;

                if (Input.GetKeyDown(KeyCode.Space) &&
                    flytime >= 0 && cooldown <= 0 )
                {

                    Jump();

                }
            }
            if (!ISFlying)
            {
                // From the first airborne frame without flight, gravity is 50 and no line sets it
                // lower again.
                gravity = 50;
            }
        }
        // T throws the shield unless it is still out; when grounded the same press also throws a
        // bomb.
        if (Input.GetKeyDown(KeyCode.T) && sheild.transform.parent != null)
        {

            StartCoroutine(ThrowSheild());
        }
    }

    void FixedUpdate()
    {
       
        // Physics.gravity is global, so this sets gravity for every Rigidbody in the scene each
        // step.
        Physics.gravity = new Vector3(0, -gravity, 0);
        Move();
        Turn();
        // Only while spin dashing: charge rises 0.3 per step to the 100 cap, about 334 steps or
        // 6.7 s at a 0.02 s step, and velocity is divided by SpinDashStillForce each step.
        if (isSpinDashing)
        {
            SpinDash();
        }
        CheckForGround();
    }
    private void SpinDash()
    {
        charge += SpinDashChargingSpeed;
        playerRb.velocity /= SpinDashStillForce;
        if (charge > MaximunCharge) charge = MaximunCharge;
    }

    private void ReleaseSpinDash()
    {
        // Otherwise velocity is replaced by charge along the facing, so full charge launches at
        // 100 units per second; charge remains until ResetSpinDash.
        if (charge < MinimunCharge) return;
        isRolling = true;
        playerRb.velocity = charge * transform.forward;
    }

    #endregion
    #region Own Method
    private void CheckForGround()
    {
        // The ray follows the player's own down axis, not world down, reaches groundCheckRadius
        // and hits only the Ground layer.
        Vector3 dir = transform.TransformDirection(Vector3.up); //Getting the up direction  
        Debug.DrawRay(groundCheckObject.position, -dir * groundCheckRadius, Color.green); //Drawing a ray downward

        RaycastHit hit;
        //Check is player is touching ground
        if (Physics.Raycast(groundCheckObject.position, -dir, out hit, groundCheckRadius, groundLayer))
        {
            grounded = true;
        }
        else
        {
            grounded = false;
        }
    }

    /// <summary>
    /// speed scales a force, not a velocity: full input with speed 4 pushes with 400, and top speed
    /// is left to the Rigidbody's mass and drag.
    /// </summary>
    private void Move()
    {
        // Animate forward movement
        anim.SetFloat("Forward", verticalInput);

        // Apply force for movement
        playerRb.AddForce(transform.forward * verticalInput * speed * 100f);
    }

    /// <summary>
    /// In FixedUpdate Time.deltaTime is the fixed step, so 80 turns 1.6 degrees per 0.02 s step.
    /// The animator gets the input cast to int, so analog values between -1 and 1 become 0.
    /// </summary>
    private void Turn()
    {
        // Animate turning animation
        anim.SetInteger("Turn", (int)horizontalInput);

        // Turn
        transform.Rotate(0, horizontalInput * rotationSpeed * Time.deltaTime, 0);
    }

    /// <summary>
    /// Impulse mode changes velocity at once by jumpForce over mass; airborne flaps reuse it.
    /// </summary>
    private void Jump()
    {
        {
            playerRb.AddForce(new Vector3(0f, jumpForce, 0), ForceMode.Impulse);
            anim.SetBool("Jump", true);


        }
    }
    IEnumerator ThrowSheild()
    {
        sheild.transform.parent = null;
        float height = this.transform.position.y;
        // height is an absolute y, so the path is centred on the player's x and z.
        pos = new Vector3(transform.position.x, 0, transform.position.z);
        // q rotates by the world-space direction field, not the player's facing, and the path
        // stays anchored where the throw began. With default settings the shield leaves the
        // player, is 36 units out at 1 s and back at 2 s.
        Quaternion q = Quaternion.FromToRotation(Vector3.forward, direction);
        float timer = 0;
        Rigidbody sheildRb = sheild.GetComponent<Rigidbody>();
        sheildRb.AddTorque(0, 400, 0);
        while (timer < time)
        {
            // Формула для цієї функції наступна
            // pos1 = distance * sin(2PI * t/T)
            // pos2 = width * cos(2PI * t/T)
            // pos3 = height
            float angle = 2 * Mathf.PI * timer / time - Mathf.PI / 2;
            float x = width * Mathf.Cos(angle); // трансформуємо в координату Х
            float z = distance * Mathf.Sin(angle); // трансформуємо в координату Z
            Vector3 p = new Vector3(x, height, z + distance); // відповідно до кожної з координат трансформуємо нашу позицію
            sheildRb.MovePosition(pos + q * p); // застосовуємо позицію та обертання до Rigidbody
            timer += Time.deltaTime;
            yield return null;
        }

        sheildRb.angularVelocity = Vector3.zero;
        sheildRb.velocity = Vector3.zero;
        sheildRb.rotation = Quaternion.identity;

        sheildRb.MovePosition(pos);
        sheild.transform.parent = handTransform.transform;

    }
    private void ThrowBomb()
    {
        // The prefab is loaded on every throw. ForceMode.Force acts over one physics step: 50 on a
        // mass of 1 with a 0.02 s step adds 1 unit per second.
        bombObject = Resources.Load<GameObject>("Prefabs/Bomb");
        GameObject thrownBomb = Instantiate(bombObject, handTransform.position, handTransform.rotation);
        
        thrownBomb.GetComponent<Rigidbody>().AddForce(transform.forward * throwForce, ForceMode.Force);
        
    }
    // New fly implementation
    public bool ISFlying = false;
    [Header("flying")]
    public float flytime =5;
    public float resettime =5;
    public float reducetime;
    public float cooldown;
    /// <summary>
    /// Whatever the toggle gives, the last line leaves CanFly true, and the grounded caller then
    /// sets ISFlying to true itself.
    /// </summary>
    private void Fly()
    {
        
        ISFlying = !ISFlying;
        if (ISFlying)
        {
            
            anim.SetBool("CanFly", true);
        }
        if (!ISFlying)
        {
           
            anim.SetBool("CanFly", false);
        }
        
        anim.SetBool("CanFly", true);

    }
    /// <summary>
    /// Replaces rather than adds: a ring value of 3 with 4 s left leaves 3 s.
    /// </summary>
    public void FlightRing(int increaseflight)
    {
        UnityEngine.Debug.Log("hit ring");
        flytime = increaseflight;
    }
    #endregion
    #region Other Game Logic

    private Vector3 moveDir = Vector3.zero;

    [SerializeField] private float throwForce = 50f;

    #endregion

    #region Jump refrence
    public bool canJump = true;
    private Rigidbody playerRb;
    private Vector3 playerInput;
    private float verticalInput;
    private float horizontalInput;
    private bool jumped = false;

    #endregion

    #region Dectect wall
    /// <summary>
    /// Entering a PushPull trigger arms pushing with that object; push stays set until W is
    /// released, or the trigger is left without pushing.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "PushPull")
        {
            push = true;
            pushObject = other.gameObject;
        }
        if (other.gameObject.tag == "Climbable")
        {
            anim.SetTrigger("Climb");
        }

    }

    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "PushPull" && !Input.GetKey(KeyCode.W))
        {
            push = false;
        }
    }
    #endregion
}
