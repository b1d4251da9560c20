/*
 * Plays the player controller through key presses in a scene built by Scene. That scene holds a
 * ground, a player with PlayerBhysics, ActionManager, PlayerControl and an audio source, a child
 * model carrying the Animator, and a stamina slider. The player stays inactive while its
 * components are added and their fields set, then it is enabled and stepped once, so the
 * components start with every field in place. Tap holds a key for three frames and by default
 * releases it for a fourth, so each jump is a separate press. Results come from the Animator
 * parameters, the body's velocity, the slider and the list of one-shot clips.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayerControlTests : Host
{
    readonly AudioClip voice = new AudioClip { name = "voice" }, jump = new AudioClip { name = "jump" };
    GameObject player, model;
    Rigidbody body;
    AudioSource audio;
    Animator anim;
    Slider stamina;

    void Scene(float y = 1)
    {
        Ground();
        player = Go("Player", 0, y, 0, "Player");
        player.SetActive(false);
        CapsuleCollider capsule = Add<CapsuleCollider>(player);
        body = Add<Rigidbody>(player);
        Add<PlayerBhysics>(player);
        Add<ActionManager>(player);
        audio = Add<AudioSource>(player);
        model = Go("Model", 0, y, 0, parent: player.transform);
        anim = Add<Animator>(model);
        stamina = Add<Slider>(Go("Stamina"));
        // The tests read a stamina of 3 when full and 2 after one second of flight, matching
        // flightAsendDuration, and it comes back at regainStaminaAmount 1.5 a second.
        Add<PlayerControl>(player, "sourceAudio", audio, "capsuleCollider", capsule, "CharacterAnimator", anim,
            "startGameVoiceLines", new[] { voice }, "jumpSound", new[] { jump }, "staminaSlider", stamina,
            "JumpDuration", 0.5f, "JumpPower", 8f, "doubleJumpDuration", 0.5f, "doubleJumpPower", 6f,
            "flightAsendDuration", 3f, "flightPower", 1f, "regainStaminaAmount", 1.5f, "skinRotationSpeed", 5f,
            "SkiddingStartPoint", 3f, "SkiddingIntensity", -3f, "wallJumpPushOffPower", 8f, "wallJumpHeightToGain", 4f,
            "MaximumSpeed", 10f);
        player.SetActive(true);
        Engine.Step();
    }

    void Tap(KeyCode key, bool release = true)
    {
        Input.Press(key);
        Engine.Run(0.06f);
        if (release)
        {
            Input.Release(key);
            Engine.Step();
        }
    }

    void JumpTwice()
    {
        Tap(KeyCode.Space);
        Tap(KeyCode.Space);
    }

    [Fact]
    public void SpaceJumpsThenDoubleJumpsThenFHeldFlies()
    {
        Scene();
        // Starting plays the one start voice line as the first one-shot.
        Assert.Equal(new[] { voice }, audio.oneShots);

        Tap(KeyCode.Space, false);
        Assert.True(anim.GetBool("Jump"));
        Assert.False(anim.GetBool("DoubleJump"));
        // Held, the jump goes on each physics step for its duration.
        Assert.True(body.velocity.y > 12);
        // The jump sound is the second one-shot, after the voice line.
        Assert.Equal(jump, audio.oneShots[1]);
        Input.Release(KeyCode.Space);
        Engine.Step();

        float speed = body.velocity.y;
        // A second press after a release double jumps: the upward speed gains more than 4, and a
        // third one-shot plays.
        Tap(KeyCode.Space, false);
        Assert.True(anim.GetBool("DoubleJump"));
        Assert.True(body.velocity.y > speed + 4);
        Assert.Equal(3, audio.oneShots.Count);
        Input.Release(KeyCode.Space);
        Engine.Step();

        // F held after a double jump flies. After 1 s the stamina is down from 3 to 2, and the
        // upward speed sits at 10.
        Input.Press(KeyCode.F);
        Engine.Run(1);
        Assert.True(anim.GetBool("TriggeredFlight"));
        Assert.True(anim.GetBool("CanFly"));
        Assert.Equal(2, stamina.value, 1);
        Assert.Equal(10, body.velocity.y, 3);
    }

    [Fact]
    public void FlightDrainsStaminaToTiredAndTheGroundRefillsIt()
    {
        Scene();
        JumpTwice();
        Input.Press(KeyCode.F);
        // 3.1 s of flight drains the 3 s of stamina to 0 and sets FlyTired in place of CanFly.
        Engine.Run(3.1f);
        Assert.Equal(0, stamina.value);
        Assert.True(anim.GetBool("FlyTired"));
        Assert.False(anim.GetBool("CanFly"));

        while (!anim.GetBool("Grounded"))
        {
            Engine.Step();
        }
        // On the ground the stamina refills at 1.5 a second: 1.5 after one second, and full at 3
        // after 2.1.
        Engine.Run(1);
        Assert.Equal(1.5f, stamina.value, 1);
        Engine.Run(1.1f);
        Assert.Equal(3, stamina.value);
    }

    [Fact]
    public void ReleasingFlyResetsTheFlight()
    {
        Scene();
        JumpTwice();
        Input.Press(KeyCode.F);
        // Two frames of flight, then F is let go.
        Engine.Run(0.04f);
        Input.Release(KeyCode.F);
        Engine.Run(0.04f);
        Assert.False(anim.GetBool("TriggeredFlight"));
        Assert.False(anim.GetBool("CanFly"));
        float left = stamina.value;

        // The flight is used up: F again does not fly.
        Tap(KeyCode.F);
        Assert.False(anim.GetBool("TriggeredFlight"));
        // The stamina is untouched too.
        Assert.Equal(left, stamina.value);
    }

    [Fact]
    public void DoubleJumpWantsAJumpReleasedFirstAndFlightWantsADoubleJump()
    {
        // From y 4 the body is falling, and a press with no jump before it is not a double jump.
        Scene(4);
        Tap(KeyCode.Space);
        Assert.False(anim.GetBool("DoubleJump"));

        while (!anim.GetBool("Grounded"))
        {
            Engine.Step();
        }
        // A single jump and then F gives no flight without a double jump, so the stamina stays
        // full at 3.
        Tap(KeyCode.Space);
        Tap(KeyCode.F);
        Assert.False(anim.GetBool("TriggeredFlight"));
        Assert.Equal(3, stamina.value);
    }

    [Fact]
    public void MovingBackwardFastOnTheGroundSkidsToAStop()
    {
        Scene();
        Input.Press(KeyCode.S);
        // With S held and speed 10 backward, NormalSpeed turns negative, the speed is 6 after two
        // frames, and below 4 after the third.
        body.velocity = V(0, 0, -10);
        Engine.Run(0.04f);
        Assert.True(anim.GetFloat("NormalSpeed") < 0);
        Assert.Equal(6, body.velocity.magnitude, 3);
        Engine.Step();
        Assert.True(body.velocity.magnitude < 4);
    }

    [Fact]
    public void ASpringBelowTheModelBouncesTheBodyWhereverItIs()
    {
        Scene();
        // The thin trigger at y 0.55 lies just below the model at y 1, and one step bounces the
        // body up at bouncePower 5.
        GameObject spring = Go("Spring", 0, 0.55f, 0, "Spring");
        Add<BoxCollider>(spring, "isTrigger", true, "size", V(1, 0.2f, 1));
        Add<Spring>(spring, "bouncePower", 5f);
        Engine.Step();
        Assert.Equal(5, body.velocity.y, 1);

        // The body leaves on a velocity of its own: the spring at the start stays behind, and one
        // where it lands bounces it.
        Object.Instantiate(spring, V(6, 0.55f, 0), Quaternion.identity);
        Input.Press(KeyCode.D);
        body.velocity = V(5, 0, 0);
        // After 1.16 s the body is at x 5.22, back at y 1 with no vertical speed. In the next 0.1
        // s it reaches the copy at x 6 and is bounced past 4.
        Engine.Run(1.16f);
        Assert.Equal(V(5.22f, 1, 0), player.transform.position);
        Assert.Equal(0, body.velocity.y);
        Engine.Run(0.1f);
        Assert.True(body.velocity.y > 4);
    }

    [Fact]
    public void SpaceInTheAirArmsAWallJumpOffAWallAheadButAGroundJumpDoesNot()
    {
        Scene();
        // A WallJump-tagged wall, 4 wide and 10 high, stands 0.9 ahead of the player.
        GameObject wall = Go("Wall", 0, 1, 0.9f, "WallJump");
        Add<BoxCollider>(wall, "size", V(4, 10, 0.2f));

        // From the ground, Space is a plain jump even with the wall ahead, so z stays 0.
        Tap(KeyCode.Space);
        Assert.False(anim.GetBool("WallJump"));
        Assert.Equal(0, body.velocity.z);

        // In the air, Space arms the wall jump and pushes off backward at wallJumpPushOffPower 8.
        Tap(KeyCode.Space);
        Assert.True(anim.GetBool("WallJump"));
        Assert.Equal(-8, body.velocity.z, 1);
    }

    [Fact]
    public void TheModelTurnsTowardTheGroundVelocity()
    {
        Scene();
        Input.Press(KeyCode.D);
        body.velocity = V(5, 0, 0);
        // 1.5 s moving along x at 5 m/s turns the model until it faces almost straight along x.
        Engine.Run(1.5f);
        Assert.True(model.transform.forward.x > 0.95f);
    }

    [Fact]
    public void RootMotionTurnsTheBodyOnlyWhileWalking()
    {
        Scene();
        RootMotion motion = Add<RootMotion>(Go("Motion"), "player", player.GetComponent<PlayerControl>(), "playerCamera", Go("Camera").transform,
            "horizontalInput", 1f);
        // Not walking, a horizontal input of 1 leaves the body facing forward.
        Engine.Run(0.5f);
        Assert.Equal(Vector3.forward, player.transform.forward);

        motion.walking = true;
        // Walking at 60 frames a second for 0.5 s turns the body to 45 degrees toward x.
        Engine.Run(0.5f, 1 / 60f);
        Assert.Equal(Mathf.Sin(45 * Mathf.Deg2Rad), player.transform.forward.x, 3);
    }
}
