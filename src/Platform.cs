/*
 * Switches an Animator's Triggered bool on and off for a platform through two public calls.
 */
using UnityEngine;

public class Platform : MonoBehaviour
{
    [SerializeField] private Transform destination = null;
    [SerializeField] private float riseSpeed = 1f;

    [SerializeField] private Animator platformAnim = null;
    private Rigidbody rb = null;
    /// <summary>
    /// This field hides the inherited transform property; Start fills it from the same object.
    /// </summary>
    private Transform transform = null;

    public bool wasActivated = false;
    // Start is called before the first frame update
    void Start()
    {
        platformAnim = GetComponent<Animator>();
        rb = GetComponent<Rigidbody>();
        // Requires destination to be assigned; if the field is empty, this call fails.
        destination = destination.GetComponent<Transform>();
        transform = GetComponent<Transform>();
    }
    public void TriggerAnimation()
    {
        platformAnim.SetBool("Triggered", true);
    }
    public void DisableAniamtion()
    {
        platformAnim.SetBool("Triggered", false);
    }
    
}
