/*
 * Tests the TailsTest controller on ground set on the Ground layer. A child checker tagged
 * TAGS.GROUNDcHECKER sits 0.9 below the body and a shield is held by a child hand. Scene registers
 * a bomb prefab under Prefabs/Bomb, which appears as Bomb(Clone) when T is pressed on the ground.
 * Hold presses a key for a set time and releases it for one more frame. The assertions read the
 * controller's public fields, the Animator parameters and the transforms of the body, block and
 * shield.
 */
using UnityEngine;
using Xunit;

public class TailsTests : Host
{
    GameObject player, hand, shield;
    Rigidbody body;
    Animator anim;
    TailsTest tails;

    void Scene(float y = 1)
    {
        // The ground check looks at the Ground layer, so the ground is put on it.
        Ground(0, "Ground");
        player = Go("Tails", 0, y, 0, "Player");
        Add<CapsuleCollider>(player);
        body = Add<Rigidbody>(player);
        anim = Add<Animator>(player);
        // At the default height the checker is at y 0.1, just above the ground top at 0.
        Go("Checker", 0, y - 0.9f, 0, TAGS.GROUNDcHECKER, player.transform);
        hand = Go("Hand", 0.5f, y, 0.5f, parent: player.transform);
        shield = Go("Shield", 0.5f, y, 0.5f, parent: hand.transform);
        Add<Rigidbody>(shield, "isKinematic", true);
        GameObject bomb = Engine.Prefab("Bomb", "Prefabs/Bomb");
        Add<SphereCollider>(bomb, "isTrigger", true);
        Add<Rigidbody>(bomb);
        Add<BombControl>(bomb);
        // The shield's trip takes time, 0.5 s. The bomb leaves at pushForce, 1 m/s. Flight time
        // drops by reducetime, 1 a second, from its full 5.
        tails = Add<TailsTest>(player, "groundCheckRadius", 0.3f, "handTransform", hand.transform, "sheild", shield,
            "time", 0.5f, "pushForce", 1f, "reducetime", 1f);
        Engine.Step();
    }

    void Hold(KeyCode key, float seconds)
    {
        Input.Press(key);
        Engine.Run(seconds);
        Input.Release(key);
        Engine.Step();
    }

    [Fact]
    public void WPushesAlongTheFacingAndADTurn()
    {
        Scene();
        Input.Press(KeyCode.W);
        // W held for 0.5 s moves the body more than 3 along z, its facing, and sets Forward to 1.
        Engine.Run(0.5f);
        Assert.True(player.transform.position.z > 3);
        Assert.Equal(1, anim.GetFloat("Forward"));
        Input.Release(KeyCode.W);

        // Read in Update, the turn starts at the next physics step: 25 steps of 0.02 s.
        Input.Press(KeyCode.D);
        Engine.Run(0.52f);
        // 0.52 s is 26 frames, and the 25 turning steps reach 40 degrees, 1.6 a step.
        Assert.Equal(1, anim.GetInteger("Turn"));
        Assert.Equal(Mathf.Sin(40 * Mathf.Deg2Rad), player.transform.forward.x, 2);
    }

    [Fact]
    public void GroundedFollowsTheRayFromTheCheckerOnTheGroundLayer()
    {
        Scene();
        Assert.True(tails.grounded);
        // Lifted to y 3, the checker is 2.1 above the ground, and grounded is false after one
        // step.
        player.transform.position = V(0, 3, 0);
        Engine.Step();
        Assert.False(tails.grounded);
    }

    [Fact]
    public void SpaceJumpsAndFliesFlightDrainsAndReleaseOnTheGroundRefills()
    {
        Scene();
        // One step of Space both jumps and allows flight.
        Input.Press(KeyCode.Space);
        Engine.Step();
        Assert.True(anim.GetBool("Jump"));
        Assert.True(anim.GetBool("CanFly"));
        Engine.Run(0.5f);
        Assert.True(player.transform.position.y > 5);
        // 0.5 s of holding drains flytime from 5 to 4.5.
        Assert.Equal(4.5f, tails.flytime, 1);

        Input.Release(KeyCode.Space);
        Engine.Step();
        float height = player.transform.position.y;
        // Pressed again in the air, Space lifts the body more than 0.2 in 0.1 s.
        Input.Press(KeyCode.Space);
        Engine.Run(0.1f);
        Assert.True(player.transform.position.y > height + 0.2f);

        while (!tails.grounded)
        {
            Engine.Step();
        }
        // Let go on the ground, flight is switched off and flytime is back to 5.
        Input.Release(KeyCode.Space);
        Engine.Step();
        Assert.False(anim.GetBool("CanFly"));
        Assert.Equal(5, tails.flytime);
    }

    [Fact]
    public void FlightRingsCamerTriggerAndClimbableTriggers()
    {
        // The three trigger spots sit on the body at y 10, so all of them fire on the first step.
        Scene(10);
        foreach (string tag in new[] { "Ring", "Camera", "Climbable" })
        {
            GameObject spot = Go(tag, 0, 10, 0, tag);
            Add<BoxCollider>(spot, "isTrigger", true);
        }
        Add<FlightRings>(GameObject.Find("Ring"), "flighttime", 8);
        Add<CamerTrigger>(GameObject.Find("Camera"));

        Engine.Step();
        // FlightRings sets flytime to its flighttime of 8, and the body reads grounded and Climb
        // while it is 10 above the ground.
        Assert.Equal(8, tails.flytime);
        Assert.True(tails.grounded);
        Assert.True(anim.GetBool("Climb"));
    }

    [Fact]
    public void APushPullBlockMovesWithThePlayerWhileWIsHeldAndSnapsIntoItsBox()
    {
        Scene();
        GameObject block = Go("Block", 0, 1, 2, "PushPull");
        Add<BoxCollider>(block, "isTrigger", true);
        GameObject snapped = Go("Snapped", 0, 1, 6);
        snapped.SetActive(false);
        GameObject box = Go("Box", 0, 1, 6);
        Add<BoxCollider>(box, "isTrigger", true);
        Add<triggerBox>(box, "pushblock", block, "PushboxSnap", snapped);

        // Met and left without W: push ends.
        block.transform.position = V(0, 1, 0);
        Engine.Step();
        block.transform.position = V(0, 1, 2);
        Engine.Step();
        Assert.False(tails.push);

        // With W held, the block at z 2 is reached, parented to the player and carried along z.
        Input.Press(KeyCode.W);
        Engine.Run(0.3f);
        Assert.True(tails.push);
        Assert.True(anim.GetBool("Push"));
        Assert.Equal(player.transform, block.transform.parent);
        float z = block.transform.position.z;
        Engine.Run(0.3f);
        Assert.True(block.transform.position.z > z + 0.3f);

        // Within 1.5 s more the block enters the box at z 6, which hides it and shows the snapped
        // copy.
        Engine.Run(1.5f);
        Assert.False(block.activeSelf);
        Assert.True(snapped.activeSelf);

        // Released: pushing ends and the block is let go.
        Input.Release(KeyCode.W);
        Engine.Step();
        Assert.False(tails.push);
        Assert.False(anim.GetBool("Push"));
        Assert.Null(block.transform.parent);
    }

    [Fact]
    public void TThrowsTheShieldAndABombOnTheGround()
    {
        Scene();
        player.transform.position = V(4, 1, 0);
        // On the ground, one frame of T throws the shield off the hand and spawns a bomb.
        Hold(KeyCode.T, 0.02f);
        Assert.Null(shield.transform.parent);
        GameObject bomb = GameObject.Find("Bomb(Clone)");
        // The bomb leaves along z at pushForce 1.
        Assert.Equal(1, bomb.GetComponent<Rigidbody>().velocity.z, 2);
        Assert.NotNull(bomb.GetComponent<BombControl>());

        // Half way, the shield is at the far end of its path from the player.
        Engine.Run(0.22f);
        Assert.Equal(4, shield.transform.position.x, 0);
        Engine.Run(0.28f);
        // After the 0.5 s trip the shield is back under the hand.
        Assert.Equal(hand.transform, shield.transform.parent);
    }

    [Fact]
    public void TInTheAirThrowsTheShieldButNoBomb()
    {
        // Started at y 5 the body is in the air, so the shield flies but no bomb spawns.
        Scene(5);
        Hold(KeyCode.T, 0.02f);
        Assert.Null(shield.transform.parent);
        Assert.Null(GameObject.Find("Bomb(Clone)"));
    }
}
