using UnityEngine;

public class LookAtPlayer : MonoBehaviour
{
    [SerializeField] private Transform target;
    // Start is called before the first frame update
    void Start()
    {
        // Finds the Player-tagged object once at start, so one must exist by then.
        target = GameObject.FindWithTag("Player").transform;
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 targetPosition = new Vector3(0, transform.position.y, target.position.z);
        transform.LookAt(target);

    }
}
