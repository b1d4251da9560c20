using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Pools are filled in Start, so SpawnFromPool must not be called before then.
/// </summary>
public class Objectpool : MonoBehaviour
{
    //need static so we can a
    public static Objectpool Instance;

    //we gonna make a list o'pools
    public List<Pool> pools;

    //create a dictionary for obj pool with tag and queue of gameobjects
    public Dictionary<string, Queue<GameObject>> poolDictionary;

    private void Awake()
    {
        Instance = this;
    }
    void Start()
    {
        poolDictionary = new Dictionary<string, Queue<GameObject>>();

        // Dictionary.Add throws on a repeated tag, so each Pool entry needs its own tag.
        foreach (Pool pool in pools)
        {
            //make a queue
            Queue<GameObject> objectPool = new Queue<GameObject>();

            //cycle through a for loop until we've added however many objects to the pool
            for (int i = 0; i < pool.size; i++)
            {
                //spawn obj and store reference
                GameObject obj = Instantiate(pool.prefab);

                //then we deactivate that object so it stops being in the scene
                obj.SetActive(false);

                //queue/push the object onto the pool object and put a SetActive code before hand
                objectPool.Enqueue(obj);
            }

            //when we get out of the for looopw e add that pool dictionary into the pool dictionary and the tag of the pool
            poolDictionary.Add(pool.tag, objectPool);
        }
    }

    /// <summary>
    /// Cycles through a fixed set. The dequeued object goes straight back to the tail, so the
    /// oldest object is reused even if it is still active. With size 3, the fourth call returns the
    /// first object again, and a pool of size 0 makes Dequeue throw.
    /// </summary>
    public GameObject SpawnFromPool(string tag, Vector3 position, Quaternion rotation)
    {
        //check for PM given value/pool tag contains key that we were searching for
        if (!poolDictionary.ContainsKey(tag))
        {
            Debug.LogWarning("pool with tag" + tag + "doesn't exist");
            // Callers get null for an unknown tag.
            return null;
        }

        //we are then dequeuing an object from the pool dictionary with the given tag and return that object
        GameObject objectToSpawn = poolDictionary[tag].Dequeue();

        //we active the object in the scene
        objectToSpawn.SetActive(true);

        //get the position that we want so the start position of the pool 
        objectToSpawn.transform.position = position;

        //get the rotation passed in from the user
        objectToSpawn.transform.rotation = rotation;

        //enqueue the object
        poolDictionary[tag].Enqueue(objectToSpawn);

        return objectToSpawn;
    }


    [System.Serializable]
    public class Pool
    {
       public string tag; 
       public GameObject prefab;
       public int size;
    }
    
}
