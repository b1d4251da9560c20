/*
 * Refills rings from an object pool at every object tagged SpawnPoint when few rings are left and
 * a countdown has run out. Spawning resets the countdown.
 */
using UnityEngine;

public class ringSpawner : MonoBehaviour
{
    public GameObject[] rings;
    public GameObject[] ringsOnfield;
    public float cooldown;
    public float waittime;
    public float resettime;
    public int colectables = 10;
    // Use this for initialization
    void Start()
    {
        rings = GameObject.FindGameObjectsWithTag("SpawnPoint");
    }
    public void SpawnRings()
    {
        foreach (GameObject i in rings)
        {
            Objectpool.Instance.SpawnFromPool("rings", i.transform.position, i.transform.rotation);
        }
        cooldown = resettime;
    }
    // Update is called once per frame
    void Update()
    {
        // Counts down by waittime per second, so with resettime 10 and waittime 2, a refill can
        // happen at most every 5 seconds.
        cooldown -= waittime * Time.deltaTime;
        ringsOnfield = GameObject.FindGameObjectsWithTag("Ring");


        // Both conditions are needed, so a low ring count alone waits for the countdown.
        if (ringsOnfield.Length <= colectables && cooldown <= 0)
        {
            SpawnRings();
        }

    }
}
