using UnityEngine;
public class PickUpBomb : MonoBehaviour
{
    public AudioSource ring;
    public AudioClip ding;
    public GameObject gm;


    /// <summary>
    /// These are fetched on every enable, so a re-enabled pickup gets the current GameManager.
    /// </summary>
    public virtual void OnEnable()
    {
        gm = GameObject.Find("GameManager");
        ring = GetComponent<AudioSource>();
        ding = Resources.Load("Audio/SFX/Sonic Ring Sound") as AudioClip;

    }
    // Start is called before the first frame update
    void Start()
    {
       
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.tag=="Player")
        {
            // As in Rings: the pickup's own source would stop when it is deactivated.
            AudioSource.PlayClipAtPoint(ding, transform.position);
            // This calls the class's own Destroy, which adds 10 bombs and deactivates the object
            // rather than destroying it.
            Destroy();
        }
    }
        public void Destroy()
        {
           gm.gameObject.GetComponent<GameManager>().bombPickupCounter(10);
        gameObject.SetActive(false);
            
        }
   

    // Update is called once per frame
    void Update()
    {

    }
}
