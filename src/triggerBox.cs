using UnityEngine;

public class triggerBox : MonoBehaviour
{
    public GameObject pushblock;
    public GameObject PushboxSnap;

    // Start is called once before the first execution of Update after the MonoBehaviour is created
    void Start()
    {

    }

    /// <summary>
    /// A PushPull object entering swaps the loose block for its snapped copy; both references must
    /// be assigned.
    /// </summary>
    public void OnTriggerEnter(Collider other)
    {
        if(other.tag == "PushPull")
        {
            Debug.Log("box snap into place");
            pushblock.gameObject.SetActive(false);
            PushboxSnap.gameObject.SetActive(true);
        }
        
    }


    // Update is called once per frame
    void Update()
    {

    }
}
