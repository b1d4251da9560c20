/*
 * Animates flowing water by scrolling the material's texture offset each frame, and pushes a
 * Player-tagged rigidbody that stays in its trigger opposite to this object's forward axis.
 */
using UnityEngine;

public class WaterFall : MonoBehaviour
{

    [SerializeField]
    private float pushPlayerForce = 10.0f;
    [SerializeField]
    private Vector2 Scroll = new Vector2(0f, 0.05f);

    [SerializeField]
    private ForceMode waterPushForceMode;

    [SerializeField]
    private Renderer rend;
    [SerializeField]
    private Vector2 Offset = new Vector2(0f, 0f);


    // Start is called before the first frame update
    void Start()
    {
        rend = GetComponent<Renderer>();
    }

    // Update is called once per frame
    void Update()
    {
        // Offset grows without wrapping; at the default 0.05 per second it gains one full texture
        // repeat every 20 seconds.
        Offset += Scroll * Time.deltaTime;
        rend.material.mainTextureOffset = Offset;
    }

    private void OnTriggerStay(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            var objectHit = other.gameObject.GetComponent<Rigidbody>();
            if (objectHit != null)
            {
                Debug.Log(other.gameObject.name+ " has a rigidbody");
                // The force is scaled by 100, so the default 10 gives 1000.
                objectHit.AddForce(-GetComponent<Transform>().forward * pushPlayerForce * 100, waterPushForceMode);
            }
        }
        
    }
}
