using UnityEngine;

public class CamerTrigger : MonoBehaviour
{
// Start is called before the first frame update
void Start() {
	
}

/// <summary>
/// Any Player-tagged collider that enters gets its TailsTest marked as grounded.
/// </summary>
public void OnTriggerEnter(Collider other)
{
	if(other.tag == "Player"){
		other.gameObject.GetComponent<TailsTest>().grounded = true;
	}
}

// Update is called once per frame
void Update()
{
	
}
}
