using UnityEngine;

public class FlightRings : MonoBehaviour
{
    public int flighttime;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    /// <summary>
    /// Passes this ring's flighttime to the TailsTest on any Player-tagged collider that enters.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if(other.tag=="Player")
        {
            other.gameObject.GetComponent<TailsTest>().FlightRing(flighttime);
        }
    }
}
