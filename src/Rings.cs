using UnityEngine;

public class Rings : MonoBehaviour
{
    public AudioSource ring;
    public AudioClip ding;
    public GameObject gm;
    /// <summary>
    /// Runs on every enable: GameManager is found by object name, and Resources.Load returns null
    /// if the clip is not under a Resources folder at that path.
    /// </summary>
    public virtual void OnEnable()

    {

        gm = GameObject.Find("GameManager");
        ring = GetComponent<AudioSource>();
        //Load Audio 
        ding = Resources.Load("Audio/SFX/Sonic Ring Sound") as AudioClip;
    }
    // Start is called before the first frame update
    void Start()
    {

    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            // Played from a new object, as the ring's own source stops when Destroy deactivates it.
            AudioSource.PlayClipAtPoint(ding, transform.position);
            Destroy();

        }

    }
    /// <summary>
    /// Passes 1 to GameManager.SetCoinText, then deactivates rather than destroys, so OnEnable runs
    /// again if the ring is re-enabled.
    /// </summary>
    public void Destroy()
    {
        gm.gameObject.GetComponent<GameManager>().SetCoinText(1);
        this.gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
