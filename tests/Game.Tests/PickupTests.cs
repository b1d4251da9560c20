using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class PickupTests : Host
{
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

        Engine.Run(0.5f);
        Assert.Equal("Rings: 1", coinText.text);
        Assert.False(first.gameObject.activeSelf);
        Assert.Equal("Sonic Ring Sound", Assert.Single(first.ring.oneShots).name);

        Engine.Run(0.4f);
        Assert.Equal("Rings: 2", coinText.text);
        Assert.False(second.gameObject.activeSelf);
    }
}
