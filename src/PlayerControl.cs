/*
 * Turns player input into jump, double jump, flight and wall jump forces on a PlayerBhysics body,
 * and drives the character model's animator, facing and sounds. Input callbacks set up in Awake
 * only raise flags through PerformAction and clear them through ResetAction. FixedUpdate reads
 * those flags each physics step and adds upward velocity while a per-action duration counts down.
 * Each stage arms the next: releasing jump allows a double jump, releasing a double jump allows
 * flight, and flight draws down a stamina slider that Update refills only on the ground after it
 * empties.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.InputSystem;

public class PlayerControl : MonoBehaviour
{
    /* All of the input fields */
    private PlayerInput userInput;
    private Vector2 movementInput;

    [SerializeField] private AudioSource sourceAudio;
    [SerializeField] private AudioClip[] startGameVoiceLines;
    [SerializeField] private AudioClip[] jumpSound;

    [SerializeField] private Animator CharacterAnimator;
    [SerializeField] private PlayerBhysics Player;
    [SerializeField] private ActionManager Actions;
    
    [SerializeField] private float skinRotationSpeed;
    [SerializeField] private Quaternion CharRot;
    [SerializeField] private float MaximumSpeed;
    [SerializeField] private float MaximumSlope;
    [SerializeField] private float SpeedToStopAt;
    [SerializeField] private float SkiddingStartPoint;
    [SerializeField] private float SkiddingIntensity;
    [SerializeField] private bool hasSked;
    [SerializeField] private bool CanDashDuringFall;
    /// <summary>
    /// Turns false when the slider reaches zero and back to true only once a grounded refill
    /// reaches the slider's maximum.
    /// </summary>
    private bool hasStamina = true;

    [Header("JUMP SETTINGS")]
    [SerializeField] private float maxStamina;
    [SerializeField] private float takeFromStaminaAmount;
    [SerializeField] private float regainStaminaAmount;
    [SerializeField] private Slider staminaSlider;

    [SerializeField] private float SlopedJumpDuration;
    [SerializeField] private float JumpDuration;
    [SerializeField] private float JumpPower;

    [SerializeField] private float doubleJumpDuration;
    [SerializeField] private float doubleJumpPower;

    [SerializeField] private float flightAsendDuration;
    [SerializeField] private float flightDecentDurtaion;
    [SerializeField] private float flightPower;

    [SerializeField] private float wallJumpPushOffPower;
    [SerializeField] private float wallJumpHeightToGain;

    [SerializeField] private float JumpSlopeConversion;
    [SerializeField] private float StopYSpeedOnRelease;
    [SerializeField] private float jumpSlopeSpeed;

    /* Bools for jump and double jump */
    [SerializeField] private bool triggeredJump = false;
    /// <summary>
    /// Set by PerformAction on input and read by FixedUpdate; ResetAction clears them on release.
    /// </summary>
    [SerializeField] private bool triggeredDoubleJump = false;
    [SerializeField] private bool triggeredFlight = false;
    [SerializeField] private bool canDoubleJump = false;
    [SerializeField] private bool canFly = false;

    [SerializeField] private float sprintIntesnity;


    [SerializeField] private CapsuleCollider capsuleCollider;

    /// <summary>
    /// Must reach zero before jump thrust starts. In FixedUpdate, Time.deltaTime is the fixed step,
    /// so with a 0.02 step, 0.01 becomes -0.01 and thrust starts on the first step.
    /// </summary>
    float jumpAgainDelay = 0.01f;
    /// <summary>
    /// performedJump gates the double jump, and performedDoubleJump gates flight; each is cleared
    /// when the following stage is released.
    /// </summary>
    private bool performedJump = false;
    private bool performedDoubleJump = false;
    private bool performedFlight = false;
    /// <summary>
    /// Armed by WallJump on button press and consumed by the first qualifying wall hit in
    /// CheckForWalls.
    /// </summary>
    private bool performWallJump = false;
    private bool jumped = false;
    private Vector3 modelOffset;

    private AudioSource backgroundMusic;

    /* Durations needed for jump controleer */
    private float savedDoubleJumpDuration;
    /// <summary>
    /// Inspector values copied in Awake, so the working duration fields can be counted down and
    /// restored on release.
    /// </summary>
    private float savedJumpDuration;
    public float savedFlightDuration;

    /// <summary>
    /// Grounded steps force IDLE, so a double jump or flight only continues while airborne.
    /// </summary>
    public enum ACTIONTYPE
    { IDLE, RUN, JUMP, DOUBLEJUMP, FLIGHT}
    public ACTIONTYPE actionType;


    [SerializeField] private GameObject waterSplashEffeect;
    
    
    private void OnEnable()
    {
        capsuleCollider = capsuleCollider.GetComponent<CapsuleCollider>();
        // userInput is created in Awake, which runs before OnEnable, so it exists here.
        userInput.Enable();
    }
    private void OnDisable() { userInput.Disable(); }
    private void Awake()
    {
        actionType = ACTIONTYPE.IDLE;
        savedJumpDuration = JumpDuration;
        savedDoubleJumpDuration = doubleJumpDuration;
        savedFlightDuration = flightAsendDuration;

        sourceAudio = sourceAudio.GetComponent<AudioSource>();
        
        userInput = new PlayerInput();

        Player = this.GetComponent<PlayerBhysics>();
        Actions = this.GetComponent<ActionManager>();
        // The model's place relative to this object, kept after Update unparents it.
        modelOffset = CharacterAnimator.transform.localPosition;
        
        // Movement is kept as the latest stick value and cleared to zero on release.
        userInput.GamePlay.Movement.performed += ctx => { movementInput = ReadMovementInput(ctx); };
        userInput.GamePlay.Movement.canceled += ctx => { movementInput = Vector2.zero; }; 

        // Action names are matched by substring, so "DoubleJump" and "WallJump" also run the
        // "Jump" branches of PerformAction and ResetAction.
        userInput.GamePlay.Jump.started += ctx => { PerformAction("Jump"); };
        userInput.GamePlay.Jump.canceled += ctx => { ResetAction("Jump"); }; 

        userInput.GamePlay.DoubleJump.started += ctx => { PerformAction("DoubleJump"); };
        userInput.GamePlay.DoubleJump.canceled += ctx => { ResetAction("DoubleJump"); }; 

        userInput.GamePlay.Fly.performed += ctx => { PerformAction("Fly"); };
        userInput.GamePlay.Fly.canceled += ctx => { ResetFlight(); }; 

        // PerformAction("WallJump") also runs the ground jump branch, so a grounded press starts a
        // normal jump; WallJump then arms the wall jump only in the air.
        userInput.GamePlay.WallJump.performed += ctx => { PerformAction("WallJump"); WallJump(); }; 

    }

    private void Start()
    {
        // The slider range matches the ascend duration in seconds, and flight takes each physics
        // step's time off it.
        staminaSlider.maxValue = savedFlightDuration;
        staminaSlider.value = savedFlightDuration;

        int randomInt = Random.Range(0, startGameVoiceLines.Length);
        // Needs at least one clip; the int overload of Random.Range excludes its upper bound, so 3
        // clips give an index of 0 to 2.
        sourceAudio.PlayOneShot(startGameVoiceLines[randomInt]);
    }
    private Vector2 ReadMovementInput(InputAction.CallbackContext ctx)
    {
        // Stores the value in the field and also returns it, so the callback's assignment writes
        // the same value again.
        return movementInput = ctx.ReadValue<Vector2>();
    }

    private void FixedUpdate()
    {
        if (Player.Grounded)
        {
            actionType = ACTIONTYPE.IDLE;
        }


        /* Stop when ypou dont hit input and has a low in XZ */
        if (Player.SpeedMagnitude < 50 && movementInput == Vector2.zero && Player.Grounded)
        {
            Player.b_normalSpeed = 0;
            Player.playerRb.velocity *= 0.9f;
            hasSked = false;
        }


        /* Sked when moving too fast */
        if (Player.b_normalSpeed < -SkiddingStartPoint && Player.Grounded)
        {

            // Adds velocity along the current direction scaled by SkiddingIntensity, and by half
            // that while rolling.
            if (Player.SpeedMagnitude >= -SkiddingIntensity)
            {
                Player.AddVelocity(Player.playerRb.velocity.normalized * SkiddingIntensity * (Player.isRolling ? 0.5f : 1));
            }

            if (!hasSked && Player.Grounded && !Player.isRolling)
            {
                hasSked = true;
            }

            // Below speed 4 the skid ends, clearing rolling and the normal speed.
            if (Player.SpeedMagnitude < 4)
            {
                Player.isRolling = false;
                Player.b_normalSpeed = 0;
                hasSked = false;
            }
        }
        else
        {
            hasSked=false;
        }



        /* trigger jump */
        if (triggeredJump && (actionType == ACTIONTYPE.IDLE || actionType == ACTIONTYPE.JUMP))
        {
            actionType = ACTIONTYPE.JUMP;

            jumpAgainDelay -= Time.deltaTime;
            if (jumpAgainDelay <= 0)
            {
                performedJump = true;
                JumpDuration -= Time.smoothDeltaTime;
                if (JumpDuration > 0)
                {
                    Player.AddVelocity(Vector3.up * JumpPower);
                }
                else
                {
                    // The delay is re-armed only when the duration runs out, and JumpDuration is
                    // held at zero until ResetAction restores it.
                    jumpAgainDelay = 0.01f;
                    JumpDuration = 0;
                }
            }
        }


        /* trigger double jump */
        if (triggeredDoubleJump && (actionType == ACTIONTYPE.JUMP || actionType == ACTIONTYPE.DOUBLEJUMP))
        {
            actionType = ACTIONTYPE.DOUBLEJUMP;

            performedDoubleJump = true;
            doubleJumpDuration -= Time.smoothDeltaTime;
            if (doubleJumpDuration > 0)
            {
                Player.AddVelocity(Vector3.up * doubleJumpPower);
            }
        }
        else
        {
            CharacterAnimator.SetBool("DoubleJumped", false);
        }

        /* flight */
        if (triggeredFlight && actionType == ACTIONTYPE.DOUBLEJUMP)
        {
            performedFlight = true;
            flightAsendDuration -= Time.deltaTime;
            staminaSlider.value -= Time.deltaTime;
            if (flightAsendDuration > 0)
            {
                Player.AddVelocity(Vector3.up * flightPower);
                // Speed above MaximumSpeed is cut back to it.
                if (Player.playerRb.velocity.magnitude > MaximumSpeed)
                {
                    // With MaximumSpeed 30, a velocity of (0,40,30) with magnitude 50 becomes
                    // (0,24,18).
                    Player.playerRb.velocity = Player.playerRb.velocity.normalized * MaximumSpeed;
                }
            }
            else
            {
                // When the ascend time is used up, flight is disarmed until a later double jump
                // release sets canFly again.
                performedFlight = false;
                flightAsendDuration = savedFlightDuration;
                canFly = false;
                triggeredFlight = false;
            }
        }
        else
        {
            CharacterAnimator.SetBool("CanFly", false);
        }

        /* wall jump */
        CheckForWalls();

        BounceOnSpring();
    }

    void Update()
    {
        if (Player.Grounded)
        {
            if(!hasStamina)
            {
                // Refills at regainStaminaAmount per second: a maximum of 2 at a rate of 0.5 takes
                // 4 seconds on the ground.
                staminaSlider.value += regainStaminaAmount * Time.smoothDeltaTime;
                if (staminaSlider.value >= staminaSlider.maxValue)
                {
                    hasStamina = true;
                }
            }
        }

        // An empty slider cancels flight and marks stamina exhausted, which starts the grounded
        // refill above.
        if(staminaSlider.value <=0)
        {
            TriggerAnimation("FlyTired");
            triggeredFlight = false;
            hasStamina = false;
        }

        // The sizes of x and z summed over 3: x=6, z=3 gives 3, and x=3, z=-3 gives 2.
        CharacterAnimator.SetFloat("XZSpeed",(Mathf.Abs(Player.playerRb.velocity.x) +Mathf.Abs(Player.playerRb.velocity.z))/3);
        CharacterAnimator.SetFloat("GroundSpeed", Player.playerRb.velocity.magnitude);
        CharacterAnimator.SetFloat("HorizontalInput", movementInput.x);
        CharacterAnimator.SetBool("Grounded", Player.Grounded);
        // Offset so that 0 falls exactly at the skid threshold -SkiddingStartPoint.
        CharacterAnimator.SetFloat("NormalSpeed", Player.b_normalSpeed + SkiddingStartPoint);



        // The model is detached every frame and placed at its offset in this object's space, so
        // its rotation is driven separately from this object.
        CharacterAnimator.transform.parent = null;
        CharacterAnimator.transform.position = transform.TransformPoint(modelOffset);
        if (Player.Grounded)
        {
            canFly = false;
            // Drops the velocity component along this object's up, leaving only the motion along
            // the ground plane.
            Vector3 dir = Player.playerRb.velocity - transform.up * Vector3.Dot(Player.GetComponent<Rigidbody>().velocity, transform.up); ;

            // Near-zero planar motion keeps the current facing, since LookRotation needs a
            // non-zero direction.
            if (dir.magnitude < 0.1f)
            {
                dir = CharacterAnimator.transform.forward;
            }

            CharRot = Quaternion.LookRotation(dir, transform.up);

            // Lerp moves a fraction deltaTime times skinRotationSpeed of the way each frame: speed
            // 10 at 60 frames per second is about 0.17.
            CharacterAnimator.transform.rotation = Quaternion.Lerp(CharacterAnimator.transform.rotation, CharRot, Time.deltaTime * skinRotationSpeed);
        }
        else
        {
            Vector3 planarVel = new Vector3(Player.playerRb.velocity.x, 0, Player.playerRb.velocity.z);
            if (planarVel != Vector3.zero)
            {
                // In the air the model faces its world XZ velocity, with up taken as the opposite
                // of gravity.
                Quaternion tarRotation = Quaternion.LookRotation(planarVel, (-Player.Gravity).normalized);
                CharacterAnimator.transform.rotation = Quaternion.Lerp(CharacterAnimator.transform.rotation, tarRotation, Time.smoothDeltaTime * skinRotationSpeed);
            }

        }
    }

    /// <summary>
    /// Casts 0.6 units down from the model. A hit on a "Spring"-tagged collider needs a Spring
    /// component, and adds its bouncePower along the spring's up on every physics step that the ray
    /// keeps hitting.
    /// </summary>
    private void BounceOnSpring()
    {
        RaycastHit hitResult;
        Ray ray = new Ray(CharacterAnimator.transform.position, -CharacterAnimator.transform.up);

        if(Physics.Raycast(ray,out hitResult,0.6f))
        {
            if(hitResult.collider.gameObject.CompareTag("Spring"))
            {
                sprintIntesnity = hitResult.collider.gameObject.GetComponent<Spring>().bouncePower;
                Vector3 tempDirection = hitResult.collider.transform.up;
                Player.AddVelocity(tempDirection * sprintIntesnity);
            }
        }
    }
    /// <summary>
    /// Casts 1 unit ahead of the model. A "WallJump"-tagged surface whose normal has a y below 0.2
    /// pushes the player off along the normal and upward, but only when armed by a press made in
    /// the air.
    /// </summary>
    private void CheckForWalls()
    {
        RaycastHit hitResult;
        Ray ray = new Ray(CharacterAnimator.transform.position, CharacterAnimator.transform.forward);

        if (Physics.Raycast(ray, out hitResult, 1))
        {
            if (hitResult.collider.gameObject.CompareTag("WallJump"))
            {
                if(hitResult.normal. y < 0.2f && performWallJump)
                {
                    CharacterAnimator.ResetTrigger("Jump");
                    CharacterAnimator.ResetTrigger("DoubleJump");
                    CharacterAnimator.SetTrigger("WallJump");
                    /* rotate character model */
                    CharacterAnimator.transform.Rotate(Vector3.up, hitResult.normal.x);

                    Player.AddVelocity(hitResult.normal * wallJumpPushOffPower);
                    Player.AddVelocity(Vector3.up * wallJumpHeightToGain);

                    performWallJump = false;
                }

            }


        }


    }

    /// <summary>
    /// Each stage requires the previous one: a ground jump needs no active jump, a double jump
    /// needs an airborne, released jump, and flight needs a released double jump.
    /// </summary>
    void PerformAction(string actionType)
    {
        if(actionType.Contains("Jump"))
        {
            if(Player.Grounded && !triggeredJump)
            {
                CharacterAnimator.SetBool("Jumped", true);
                TriggerAnimation("Jump");

                int randomInt = Random.Range(0, jumpSound.Length);
                sourceAudio.PlayOneShot(jumpSound[randomInt]);

                triggeredJump = true;

            }

        }

        if (actionType.Contains("DoubleJump"))
        {
            if (!Player.Grounded && canDoubleJump && performedJump)
            {
                CharacterAnimator.SetBool("CanDoubleJump", true);
                
                int randomInt = Random.Range(0, jumpSound.Length);
                sourceAudio.PlayOneShot(jumpSound[randomInt]);

                TriggerAnimation("DoubleJump");
          
                triggeredDoubleJump = true;

            }

        }
        if (actionType.Contains("Fly"))
        {
            if (!Player.Grounded)
            {
                if (canFly && performedDoubleJump)
                {
                    CharacterAnimator.SetBool("CanFly", true);
                    TriggerAnimation("TriggeredFlight");
                    triggeredFlight = true;
                }
            }
        }
    }

    /// <summary>
    /// Releasing jump restores its duration and arms the double jump. Releasing a double jump arms
    /// flight, and that part runs only if a double jump was triggered.
    /// </summary>
    private void ResetAction(string actionName)
    {
        if(actionName.Contains("Jump"))
        {
            CharacterAnimator.ResetTrigger("Jump");
            JumpDuration = savedJumpDuration;
            CharacterAnimator.SetBool("Jumped", false);
            canDoubleJump = true;
            triggeredJump = false;
        }

        if(actionName.Contains("DoubleJump"))
        {
            if (triggeredDoubleJump)
            {
                CharacterAnimator.ResetTrigger("DoubleJump");
                performedJump = false;
                doubleJumpDuration = savedDoubleJumpDuration;
                CharacterAnimator.SetBool("CanDoubleJump", false);
                canDoubleJump = false;
                canFly = true;
                triggeredDoubleJump = false;
            }

        }

        if(actionName.Contains("Fly"))
        {
            CharacterAnimator.ResetTrigger("TriggeredFlight");
            performedDoubleJump = false;
            flightAsendDuration = savedFlightDuration;
            triggeredFlight = false;
        }
    }

    /// <summary>
    /// Clears every trigger parameter before setting the new one, so only the latest trigger is
    /// pending in the animator.
    /// </summary>
    void TriggerAnimation(string triggerName)
    {
        foreach (AnimatorControllerParameter p in CharacterAnimator.parameters)
        {
            if (p.type == AnimatorControllerParameterType.Trigger)
            {
                CharacterAnimator.ResetTrigger(p.name);
            }
        }

        CharacterAnimator.SetTrigger(triggerName);
    }

    private void ResetFlight()
    {
        ResetAction("Fly");
    }

    /// <summary>
    /// Arms the wall jump only in the air and only when no held jump is active.
    /// </summary>
    private void WallJump()
    {
        if(!Player.Grounded)
        {
            if(!triggeredJump)
                performWallJump = true;
        }
    }


    private void OnTriggerEnter(Collider other)
    {
    }


}
