using UnityEngine;

/// <summary>
/// Start and Update are empty, so the component does nothing at runtime.
/// </summary>
public class NewBehaviourScript : MonoBehaviour
{
    // Start is called once before the first execution of Update after the MonoBehaviour is created
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
