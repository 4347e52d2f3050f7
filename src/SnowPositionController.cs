/*
 * Each frame, keeps this object over the player's X, 7 units ahead on Z, at its own height.
 */
using UnityEngine;

public class SnowPositionController : MonoBehaviour
{

	GameObject player;

	void Start () {
		this.player = GameObject.FindWithTag("Player");
	}

	void Update () {
		this.transform.position = new Vector3(player.transform.position.x, this.transform.position.y, player.transform.position.z + 7);
	}
}
