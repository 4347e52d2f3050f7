using UnityEngine;

public class TranslateObject : MonoBehaviour {


	public Vector3 speed; // just for moving random things like cow, must be attached to _anim object and its parent will also get changed with this

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// speed is in local units per second, independent of frame rate.
		this.transform.Translate(speed * Time.deltaTime);
	}
}
