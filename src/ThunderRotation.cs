/*
 * Every 3 seconds this object is moved to the pose of the LightningPos object, starting 3 seconds
 * after Start, and it is pinned to that pose in between. setIsThunderActive(true) starts a
 * 4-second repeat of playThunderSound. Passing false calls CancelInvoke, which cancels every
 * pending Invoke on this behaviour, including the 3-second pose update, so the pose then stays
 * fixed.
 */
using UnityEngine;

public class ThunderRotation : MonoBehaviour {

	GameObject player;
	Vector3 thunder_position; //changing the positions of thunders according to their positions in different caves
	Quaternion thunder_rotation;
	bool change;
	Transform lightning_transform;
	bool isThunderActive;

	bool isInvoking;

	void Start () {
		player = GameObject.FindWithTag("Player");
		this.InvokeRepeating("changeRotation", 3, 3);
		this.thunder_position = this.transform.position;
		this.thunder_rotation = this.transform.rotation;

		lightning_transform = GameObject.FindWithTag("LightningPos").transform;
	
	}
	

	/// <summary>
	/// The frame that picks up a new pose does not apply it. It is written to the transform on the
	/// next frame.
	/// </summary>
	void Update () {
		if (!change)
		{
			this.transform.position = thunder_position;
			this.transform.rotation = thunder_rotation;
		}

		else
		{

			thunder_position = lightning_transform.position;
			thunder_rotation = lightning_transform.rotation;
			this.change = false;
		}
	}

	void changeRotation()
	{
		this.change = true;
	}

	public void setIsThunderActive(bool dec)
	{
		this.isThunderActive = dec;


		if (isThunderActive)
		{
			this.InvokeRepeating("playThunderSound", 0, 4);
			isInvoking = true;
		}
		else
		{
			this.CancelInvoke();
			isInvoking = false;
		}
	}

	void playThunderSound()
	{
	}
}
