/*
 * Keeps the ring and bomb counts and writes them into the CoinText and BombText labels; one
 * instance survives scene loads, and later copies destroy themselves in Start.
 */
using UnityEngine;
using TMPro;

public class GameManager : MonoBehaviour
{
    public TMP_Text coinText;
    public int count = 0;
//For Bomb pickup
    public TMP_Text BombText;
    public int Bombcount = 0;

    private static GameManager TheChosenOne;
    public bool Bonus = false;

    private void Awake()
    {
        // Awake runs on every copy, so a duplicate still writes its own counts into the labels
        // before Start destroys it.
        coinText = GameObject.Find("CoinText").GetComponent<TMP_Text>();
        coinText.text = "Rings: " + count.ToString();

//For Bomb pickup
        BombText = GameObject.Find("BombText").GetComponent<TMP_Text>();
        BombText.text = "Bombs: " + Bombcount.ToString();
    }
    void Start()
    {
        if (TheChosenOne != null)
        {
            Destroy(this.gameObject);
        }
        else
        {
            TheChosenOne = this;
            DontDestroyOnLoad(this.gameObject);
        }
    }
    public void SetCoinText(int increase)
    {
        //For Coin pickup
        coinText = GameObject.Find("CoinText").GetComponent<TMP_Text>();
        count += increase;
        coinText.text = "Rings: " + count.ToString();
    }

//For Bomb pickup
    public void bombPickupCounter(int increase)
    {
        Debug.Log("bomb = " + increase);

        // The label is looked up again on each call, so after a scene load the kept manager writes
        // to the new scene's label.
        BombText = GameObject.Find("BombText").GetComponent<TMP_Text>();
        Bombcount = Bombcount + increase;
        BombText.text ="Bombs: "+ Bombcount.ToString();

    }

}
