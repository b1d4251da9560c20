/*
 * Moves the player instantly to one of four placed spots when the number keys 1 to 4 are pressed.
 * Update polls each key every frame and calls the matching method. That method copies the spot's
 * world position onto playerObject and leaves its rotation alone. Start's GetComponent calls
 * return the same Transforms that are already assigned.
 */
using UnityEngine;

public class PlayerSpawner : MonoBehaviour
{
    [SerializeField] Transform[] spawnSpots;
    [SerializeField] Transform playerObject;
    void Start()
    {
        playerObject = playerObject.GetComponent<Transform>();
        for(int i =0; i < spawnSpots.Length ; i++)
        {
            spawnSpots[i]= spawnSpots[i].GetComponent<Transform>();
        }
    }

    // Update is called once per frame
    void Update()
    {
        // The keys are checked separately, so if several go down in one frame every move runs in
        // order and the highest-numbered spot wins.
        if(Input.GetKeyDown(KeyCode.Alpha1))
        {
            SpawnAreaOne();
        }
        if (Input.GetKeyDown(KeyCode.Alpha2))
        {

            SpawnAreaTwo();
        }
        if (Input.GetKeyDown(KeyCode.Alpha3))
        {
            SpawnAreaThree();
        }
        if(Input.GetKeyDown(KeyCode.Alpha4))
        {
            SpawnAreaFour();
        }
    }
    void SpawnAreaOne()
    {
        Vector3 playerPos;
        // spawnSpots needs at least four entries; pressing a key whose index is missing throws
        // IndexOutOfRangeException.
        playerPos.x = spawnSpots[0].position.x;
        playerPos.y = spawnSpots[0].position.y;
        playerPos.z = spawnSpots[0].position.z;
        playerObject.position = playerPos;
    }
    void SpawnAreaTwo()
    {
        Vector3 playerPos;
        playerPos.x = spawnSpots[1].position.x;
        playerPos.y = spawnSpots[1].position.y;
        playerPos.z = spawnSpots[1].position.z;
        playerObject.position = playerPos;
    }
    void SpawnAreaThree()
    {
        Vector3 playerPos;
        playerPos.x = spawnSpots[2].position.x;
        playerPos.y = spawnSpots[2].position.y;
        playerPos.z = spawnSpots[2].position.z; ;
        playerObject.position = playerPos;
    }
    void SpawnAreaFour()
    {
        Vector3 playerPos;
        playerPos.x = spawnSpots[3].position.x ;
        playerPos.y = spawnSpots[3].position.y;
        playerPos.z = spawnSpots[3].position.z; ;
        playerObject.position = playerPos;
    }
}
