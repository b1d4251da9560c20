using UnityEngine;

public class fanblade : MonoBehaviour
{
	public Vector3 spining;
	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{
		// Scaling by deltaTime makes spining degrees per second about world axes, whatever the
		// frame rate.
		gameObject.transform.Rotate(spining * Time.deltaTime, Space.World);
	}
}
