/*
 * Starts health at 50 and logs a death message each frame while it stays at zero or below.
 */
using UnityEngine;


public class PlayerHealth : MonoBehaviour
{
    public int playerHealth;

    void Start()
    {
        playerHealth = 50;
    }

    void Update()
    {
        if (playerHealth <= 0)
        {
            Debug.Log("Player Death");
        }
    }
}
