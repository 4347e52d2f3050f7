using UnityEngine;

public class RigidBodyFPSDrop : MonoBehaviour
{//this script is attached to the particles rigid bodys to improve game FPS

	Rigidbody body;
	Transform player;
	bool working;
	// Use this for initialization
	void Start()
	{
		body = GetComponent<Rigidbody>();
		player = GameObject.FindGameObjectWithTag("Player").transform;
		// Without a Rigidbody this component disables itself.
		if (!body)
		{
			// Set the script to not work
			GetComponent<RigidBodyFPSDrop>().enabled = false;
		}

		// working becomes true only one second after Start.
		Invoke("setWorking", 1f);
	}

	void FixedUpdate()
	{

	}



	void setWorking()
	{
		working = true;
	}

}
