using System;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Does Unity's part for one level: lists "CocoCoast" as the build's scene, builds it in code,
/// then runs frames with keys pressed and prints the HUD and what happened.
/// </summary>
public static class Program
{
    static GameObject player;

    static GameObject Make(string name, Vector3 position, string tag = "Untagged", Transform parent = null)
    {
        GameObject go = new GameObject(name) { tag = tag };
        go.transform.position = position;
        go.transform.parent = parent;
        return go;
    }

    static void Pickup<T>(string name, float z) where T : MonoBehaviour, new()
    {
        GameObject go = Make(name, new Vector3(0, 1, z));
        go.AddComponent<SphereCollider>().isTrigger = true;
        go.AddComponent<AudioSource>();
        go.AddComponent<T>();
    }

    static void BuildCocoCoast()
    {
        Make("CoinText", Vector3.zero).AddComponent<TMP_Text>();
        Make("BombText", Vector3.zero).AddComponent<TMP_Text>();
        Make("GameManager", Vector3.zero).AddComponent<GameManager>();

        GameObject ground = Make("Ground", new Vector3(0, -0.5f, 0));
        ground.layer = LayerMask.NameToLayer("Ground");
        ground.AddComponent<BoxCollider>().size = new Vector3(100, 1, 100);

        Pickup<Rings>("Ring", 3);
        Pickup<Rings>("Ring", 6);
        Pickup<PickUpBomb>("BombPickup", 9);
        GameObject crate = Make("Crate", new Vector3(0, 1, 13), TAGS.BOMBABLE);
        crate.AddComponent<BoxCollider>().isTrigger = true;

        GameObject bomb = Engine.Prefab("Bomb", "Prefabs/Bomb");
        bomb.AddComponent<SphereCollider>();
        bomb.AddComponent<Rigidbody>();
        Engine.Set(bomb.AddComponent<BombControl>(), "explosionParticle", Engine.Prefab("Explosion"));

        player = Make("Tails", new Vector3(0, 1, 0), "Player");
        player.AddComponent<CapsuleCollider>();
        player.AddComponent<Rigidbody>().drag = 50;
        player.AddComponent<Animator>();
        Make("GroundChecker", new Vector3(0, 0.1f, 0), TAGS.GROUNDcHECKER, player.transform);
        Transform hand = Make("Hand", new Vector3(0.5f, 1, 1), parent: player.transform).transform;
        GameObject shield = Make("Shield", hand.position, parent: hand);
        shield.AddComponent<Rigidbody>().isKinematic = true;
        TailsTest tails = player.AddComponent<TailsTest>();
        Engine.Set(tails, "groundCheckRadius", 0.3f);
        Engine.Set(tails, "handTransform", hand);
        Engine.Set(tails, "sheild", shield);
    }

    static void Report(string when)
    {
        Console.WriteLine("[" + when + "] " + GameObject.Find("CoinText").GetComponent<TMP_Text>().text + " | "
            + GameObject.Find("BombText").GetComponent<TMP_Text>().text + " | Tails at " + player.transform.position);
    }

    public static void Main()
    {
        Engine.AddScene("CocoCoast", BuildCocoCoast);
        SceneManager.LoadScene("CocoCoast");
        Engine.Step();
        Report("start");

        Input.Press(KeyCode.W);
        Engine.Run(1.3f);
        Input.Release(KeyCode.W);
        Engine.Step();
        Report("after walking through the pickups with W");

        Input.Press(KeyCode.T);
        Engine.Step();
        Input.Release(KeyCode.T);
        GameObject bomb = GameObject.Find("Bomb(Clone)");
        Console.WriteLine("T: bomb thrown from the hand at " + bomb.transform.position + ", shield thrown too");
        for (int frame = 0; frame < 150 && GameObject.Find("Explosion(Clone)") == null; frame++)
        {
            Engine.Step();
        }
        Console.WriteLine("The bomb reached the crate: explosion at " + GameObject.Find("Explosion(Clone)").transform.position);
        Engine.Run(0.4f);
        Console.WriteLine("0.4 s later: explosion gone " + (GameObject.Find("Explosion(Clone)") == null) + ", bomb gone " + (bomb == null));
        Report("end");
    }
}
