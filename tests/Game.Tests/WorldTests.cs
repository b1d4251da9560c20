/*
 * Tests that build small scenes with the Host helpers (Go makes objects with a position, tag and
 * parent, and Add attaches a component with named field values). They then advance simulated time
 * with Engine.Step for one frame or Engine.Run for some seconds. Each test asserts on component
 * fields, transforms or the shared log of messages.
 */
using UnityEngine;
using UnityEngine.AI;
using Xunit;

public class WorldTests : Host
{
    [Fact]
    public void AWallPullsTheCameraInAndItEasesBackOutOnceClear()
    {
        Transform pivot = Go("Pivot", 0, 1, 0).transform;
        CameraCollision cam = Add<CameraCollision>(Go("Camera", 0, 1, -10, parent: pivot));
        GameObject wall = Go("Wall", 0, 1, -5);
        Add<BoxCollider>(wall, "size", V(4, 4, 1));

        // The wall spans z -4.5 to -5.5, so its near face is 4.5 from the pivot, and the camera
        // settles closer than that, at 4.05.
        Engine.Run(1);
        Assert.Equal(4.05f, cam.distance, 3);
        Assert.Equal(-4.05f, cam.transform.localPosition.z, 2);

        // With the wall gone the distance must climb back to its full 10, and 1.5 s is given for
        // that return.
        wall.SetActive(false);
        Engine.Run(1.5f);
        Assert.Equal(10, cam.distance);
        Assert.Equal(-10, cam.transform.localPosition.z, 2);
    }

    [Fact]
    public void LookAtPlayerFacesThePlayerAsItMoves()
    {
        GameObject player = Go("Player", 5, 0, 0, "Player");
        GameObject looker = Go("Looker");
        Add<LookAtPlayer>(looker);
        Engine.Step();
        // The player sits at +x from the looker, so facing it means forward is exactly
        // Vector3.right.
        Assert.Equal(Vector3.right, looker.transform.forward);
        player.transform.position = V(0, 0, 5);
        Engine.Step();
        Assert.Equal(Vector3.forward, looker.transform.forward);
    }

    [Fact]
    public void TheEnemyPatrolsWaypointsThenFollowsFacesAndAttacksThePlayer()
    {
        Rigidbody player = Player(20, 0, 0, Vector3.zero);
        Transform[] points = { Go("A", 0, 0, 8).transform, Go("B", 0, 0, -8).transform };
        GameObject enemy = Go("Enemy");
        Add<SphereCollider>(enemy, "isTrigger", true, "radius", 1.5f);
        NavMeshAgent agent = Add<NavMeshAgent>(enemy);
        Add<AIMovement>(enemy, "wayPoints", points, "target", player.transform, "lookRadius", 10f);

        Engine.Step();
        Vector3 point = agent.destination;
        // Either waypoint is accepted, so the test does not fix which one is chosen first.
        Assert.Contains(point, new[] { points[0].position, points[1].position });
        // It keeps to that point until it gets there.
        Engine.Run(0.5f);
        Assert.Equal(point, agent.destination);
        // Both points are 8 from the start, so 6.2 left means about 1.8 units covered in 0.5 s.
        Assert.Equal(6.2f, Vector3.Distance(point, enemy.transform.position), 1);

        // The player is now 8 away, inside the lookRadius of 10, so the agent's destination
        // switches to the player.
        player.transform.position = enemy.transform.position + V(8, 0, 0);
        Engine.Step();
        Assert.Equal(player.transform.position, agent.destination);
        Engine.Run(1);
        Assert.True(enemy.transform.forward.x > 0.99f);
        // After 1 s the enemy faces the player but has not logged an attack yet; the extra 1.5 s
        // lets it come close enough.
        Assert.DoesNotContain("Attacking Player", log);
        Engine.Run(1.5f);
        Assert.Contains("Attacking Player", log);
    }

    [Fact]
    public void TheWaterFallScrollsAndPushesAPlayerBodyBack()
    {
        GameObject fall = Go("WaterFall");
        Add<BoxCollider>(fall, "isTrigger", true, "size", V(10, 10, 10));
        Add<Rigidbody>(fall, "isKinematic", true);
        Renderer look = Add<Renderer>(fall);
        Add<WaterFall>(fall);
        Rigidbody body = Player(0, 0, 0, Vector3.zero);
        body.name = "Body";
        Add<BoxCollider>(Go("Ghost", 1, 0, 0, "Player"));

        // Enter, then Stay pushes; the force counts at the next physics step.
        Engine.Run(0.06f);
        // After 0.06 s the player body has been pushed to -20 along z.
        Assert.Equal(-20, body.velocity.z, 3);
        Engine.Run(0.94f);
        Assert.Equal(0.05f, look.material.mainTextureOffset.y, 3);
        Assert.Contains("Body has a rigidbody", log);
        // Ghost carries the Player tag but has no Rigidbody, so it is never logged.
        Assert.DoesNotContain("Ghost has a rigidbody", log);
    }

    [Fact]
    public void TheFanSpinsAndThePlatformSetsAndClearsTriggered()
    {
        fanblade fan = Add<fanblade>(Go("Fan"), "spining", V(0, 90, 0));
        Engine.Run(1);
        // Turning at 90 degrees a second about y for 1 s takes forward from +z to +x.
        Assert.Equal(1, fan.transform.forward.x, 3);

        GameObject platform = Go("Platform");
        Animator anim = Add<Animator>(platform);
        Platform p = Add<Platform>(platform, "destination", Go("Top").transform);
        Engine.Step();
        p.TriggerAnimation();
        Assert.True(anim.GetBool("Triggered"));
        // The method name DisableAniamtion is used as it stands; this call clears the Triggered
        // flag.
        p.DisableAniamtion();
        Assert.False(anim.GetBool("Triggered"));
    }

    [Fact]
    public void PlayerHealthLogsDeathEachFrameOnlyAtZeroOrBelow()
    {
        PlayerHealth health = Add<PlayerHealth>(Go("Player"));
        Engine.Step();
        Assert.Equal(50, health.playerHealth);
        Assert.Empty(log);
        health.playerHealth = 0;
        Engine.Run(0.04f);
        // 0.04 s gives two frames, and each frame at zero health adds one entry.
        Assert.Equal(new[] { "Player Death", "Player Death" }, log);
    }

    [Fact]
    public void KeysOneToFourPutThePlayerAtTheSpawnSpots()
    {
        Transform player = Go("Player").transform;
        Transform[] spots = { Go("1", 1).transform, Go("2", 2).transform, Go("3", 3).transform, Go("4", 4).transform };
        Add<PlayerSpawner>(Go("Spawner"), "spawnSpots", spots, "playerObject", player);
        KeyCode[] keys = { KeyCode.Alpha1, KeyCode.Alpha2, KeyCode.Alpha3, KeyCode.Alpha4 };
        // Going from 4 down to 1 means each key moves the player away from the previous spot.
        // Releasing each key makes the next press a fresh one.
        for (int i = 3; i >= 0; i--)
        {
            Input.Press(keys[i]);
            Engine.Step();
            Input.Release(keys[i]);
            Assert.Equal(spots[i].position, player.position);
        }
    }
}
