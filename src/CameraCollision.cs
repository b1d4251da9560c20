/*
 * Pulls a child camera in from maxDistance along its starting offset when something blocks the
 * line from the parent.
 */
using UnityEngine;

public class CameraCollision : MonoBehaviour
{
    public float minDistance = 1.0f;
    public float maxDistance = 10.0f;
    public float smooth = 10.0f;

    private Vector3 dollyDir;
    public Vector3 dollyDirAdjusted;
    public float distance;

    void Awake()
    {
        dollyDir = transform.localPosition.normalized;
        distance = transform.localPosition.magnitude;
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 desiredCameraPose = transform.parent.TransformPoint(dollyDir * maxDistance);

        RaycastHit hit;
        if(Physics.Linecast(transform.parent.position, desiredCameraPose, out hit))
        {
            // The camera stops at 90% of the hit distance: a wall 5 units away gives 4.5, and one
            // 0.5 away gives 0.45, clamped up to 1.
            distance = Mathf.Clamp(hit.distance * 0.9f, minDistance, maxDistance);
        }
        else
        {
            distance = maxDistance;
        }

        // Eases toward that distance each frame instead of snapping to it.
        transform.localPosition = Vector3.Lerp(transform.localPosition, dollyDir * distance, Time.deltaTime * smooth);
    }
    
}
