/*
 * Runs the pickup, pool and bomb components in a small physics scene. A player body moves along z
 * at a set velocity through trigger spheres, and the coin and bomb texts built by Hud show the
 * counts the GameManager keeps. Each pickup gets an AudioSource, and the test checks its sound on
 * the "One shot audio" object that plays the clip. The scene test runs Hud inside each scene
 * builder, so the manager field always points at the newest manager. The pool test spawns rings
 * from a prefab made with Engine.Prefab.
 */
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class PickupTests : Host
{
    /// <summary>
    /// Set by Hud, and set again each time a scene builder calls it.
    /// </summary>
    TMP_Text coinText, bombText;
    GameManager manager;

    void Hud()
    {
        coinText = Add<TMP_Text>(Go("CoinText"));
        bombText = Add<TMP_Text>(Go("BombText"));
        manager = Add<GameManager>(Go("GameManager"));
    }

    static T Pickup<T>(float z) where T : Component, new()
    {
        GameObject go = Go("Pickup", 0, 0, z);
        Add<SphereCollider>(go, "isTrigger", true);
        Add<AudioSource>(go);
        return Add<T>(go);
    }

    [Fact]
    public void RingsCountUpAsThePlayerRunsThroughThem()
    {
        Hud();
        Rings first = Pickup<Rings>(2), second = Pickup<Rings>(4);
        Player(0, 0, 0, V(0, 0, 5));
        // A clip length of one second keeps the one-shot source playing when it is checked.
        first.ding.length = 1;

        // At 5 m/s the player reaches the ring at z 2 inside 0.5 s, and the one at z 4 by 0.9 s.
        Engine.Run(0.5f);
        Assert.Equal("Rings: 1", coinText.text);
        Assert.False(first.gameObject.activeSelf);
        AudioSource heard = GameObject.Find("One shot audio").GetComponent<AudioSource>();
        Assert.True(heard.isPlaying && heard.clip == first.ding);

        Engine.Run(0.4f);
        Assert.Equal("Rings: 2", coinText.text);
        Assert.False(second.gameObject.activeSelf);
    }

    [Fact]
    public void ABombPickupAddsTenBombs()
    {
        Hud();
        PickUpBomb pickup = Pickup<PickUpBomb>(1);
        Player(0, 0, 0, V(0, 0, 5));
        pickup.ding.length = 1;

        // At 5 m/s the pickup at z 1 is reached inside 0.3 s, and one pickup gives ten bombs.
        Engine.Run(0.3f);
        Assert.Equal("Bombs: 10", bombText.text);
        Assert.False(pickup.gameObject.activeSelf);
        Assert.Same(pickup.ding, GameObject.Find("One shot audio").GetComponent<AudioSource>().clip);
    }

    [Fact]
    public void TheFirstGameManagerKeepsItsCountsAcrossScenesAndTheNewOneGoes()
    {
        GameManager next = null;
        // Each scene builds its own HUD, manager, ring and player, and next records the manager
        // built for scene Two.
        Engine.AddScene("One", () => { Hud(); Pickup<Rings>(1); Player(0, 0, 0, V(0, 0, 5)); });
        Engine.AddScene("Two", () => { Hud(); next = manager; Pickup<Rings>(1); Player(0, 0, 0, V(0, 0, 5)); });
        SceneManager.LoadScene("One");
        GameManager first = manager;
        Engine.Run(0.3f);

        SceneManager.LoadScene("Two");
        Engine.Run(0.3f);
        // Unity's overloaded == reports a destroyed object as null, so these asserts show the
        // first manager survives the load and the new one is destroyed.
        Assert.True(first != null);
        Assert.True(next == null);
        // One ring in each scene gives 2, and the text of the new scene shows the kept total.
        Assert.Equal(2, first.count);
        Assert.Equal("Rings: 2", coinText.text);
    }

    static GameObject RingPrefab()
    {
        GameObject ring = Engine.Prefab("Ring");
        ring.tag = "Ring";
        Add<SphereCollider>(ring, "isTrigger", true);
        Add<AudioSource>(ring);
        Add<Rings>(ring);
        return ring;
    }

    [Fact]
    public void PooledRingsRefillTheSpawnPointsOnlyWhenFewAreLeftAndTheCooldownIsOut()
    {
        Go("Spawn A", 3, 0, 0, "SpawnPoint");
        Go("Spawn B", -3, 0, 0, "SpawnPoint");
        Objectpool pool = Add<Objectpool>(Go("Pool"));
        // The pool is named "rings", while the prefab itself carries the tag "Ring", which is how
        // the test finds the spawned copies.
        pool.pools = new System.Collections.Generic.List<Objectpool.Pool> { new Objectpool.Pool { tag = "rings", prefab = RingPrefab(), size = 4 } };
        ringSpawner spawner = Add<ringSpawner>(Go("Spawner"), "colectables", 1, "waittime", 1f, "resettime", 1f);

        // The first frame puts one ring on each spawn point, in the order the points were made.
        Engine.Step();
        GameObject[] rings = GameObject.FindGameObjectsWithTag("Ring");
        Assert.Equal(2, rings.Length);
        Assert.Equal(V(3, 0, 0), rings[0].transform.position);
        Assert.Equal(V(-3, 0, 0), rings[1].transform.position);

        // The refill is held back until the cooldown is out.
        rings[0].SetActive(false);
        rings[1].SetActive(false);
        // After 0.9 s the one-second cooldown is not yet out. 0.12 s more crosses it, both points
        // are refilled, and the cooldown starts again near 1.
        Engine.Run(0.9f);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Ring"));
        Engine.Run(0.12f);
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("Ring").Length);
        Assert.True(spawner.cooldown > 0.9f);

        // Two left is more than colectables: no refill, though the cooldown is out.
        Engine.Run(1.2f);
        // 1.2 s later the cooldown is below zero, yet two rings remain.
        Assert.True(spawner.cooldown < 0);
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("Ring").Length);

        // An unknown tag gives null and logs the message, the tag run into the words without
        // spaces.
        Assert.Null(pool.SpawnFromPool("coins", Vector3.zero, Quaternion.identity));
        Assert.Contains("pool with tagcoinsdoesn't exist", log);
    }

    [Fact]
    public void ABombExplodesOnlyOnABombableObject()
    {
        // The wall at z 2 is untagged, so the trigger bomb passes it. The crate at z 5 is tagged
        // TAGS.BOMBABLE.
        Go("Wall", 0, 0, 2).AddComponent<BoxCollider>();
        Go("Crate", 0, 0, 5, TAGS.BOMBABLE).AddComponent<BoxCollider>();
        GameObject bomb = Go("Bomb");
        Add<SphereCollider>(bomb, "isTrigger", true);
        Add<Rigidbody>(bomb, "useGravity", false, "velocity", V(0, 0, 10));
        Add<BombControl>(bomb, "explosionParticle", Engine.Prefab("Explosion"));

        // At 10 m/s the bomb is past the wall by 0.3 s, and there is still no explosion.
        Engine.Run(0.3f);
        Assert.Null(GameObject.Find("Explosion(Clone)"));
        while (GameObject.Find("Explosion(Clone)") == null)
        {
            Engine.Step();
        }
        GameObject explosion = GameObject.Find("Explosion(Clone)");
        // The explosion appears within 0.3 of the bomb's z.
        Assert.Equal(bomb.transform.position.z, explosion.transform.position.z, 0.3f);
        // The explosion lasts about 0.3 s, and the bomb is destroyed a few hundredths of a second
        // later. == is used here because destroyed objects compare equal to null.
        Engine.Run(0.28f);
        Assert.True(explosion != null);
        Engine.Step();
        Assert.True(explosion == null);
        Assert.True(bomb != null);
        Engine.Run(0.06f);
        Assert.True(bomb == null);
    }
}
