using UnityEngine;

public class ShatterScatterScript : MonoBehaviour
{

	//this script is attached to particles which are used to break the objects. Its handling the scatter off the objects and randomly going here and there

	ConstantForce cf;
	float requiredForce = 0.01f;

	void Start()
	{
		// This needs a ConstantForce on the same object.
		cf = GetComponent<ConstantForce>();
	}

	public void OnCollisionEnter(Collision collision)
	{
		if (collision.gameObject.CompareTag("Player"))
		{

			if (collision.relativeVelocity.magnitude >= requiredForce)
			{
				foreach (ContactPoint contact in collision.contacts)
				{
					if (contact.otherCollider == collision.collider)
					{
						break;
					}
				}
			}
		}
	}

	/// <summary>
	/// Force acts for only 0.1s. Y is never negative, so pieces never get pushed down. The piece is
	/// destroyed 5.1s after the scatter starts.
	/// </summary>
	public void startScatter()
	{
		// explodes the scatter
		float randomX = Random.Range(-0.5f, 0.5f);
		float randomY = Random.Range(0.0f, 0.5f);
		float randomZ = Random.Range(-0.5f, 0.5f);

		cf.force = new Vector3(randomX, randomY, randomZ);
		Invoke("stopScatter", 0.1f);
	}

	void stopScatter()
	{
		cf.force = Vector3.zero;
		Invoke("removePieces", 5f);
	}

	void removePieces()
	{
		Destroy(this.gameObject);
	}
}
