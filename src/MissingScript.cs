using UnityEngine;

public class MissingScript : MonoBehaviour {

private MonoBehaviour[] mono;

	// Use this for initialization
	void Start () {
		mono = GetComponentsInChildren<MonoBehaviour>();	

		for(int i=0;i<mono.Length;i++)
		{
			// Unity returns a null entry for each component whose script cannot be loaded.
			if(mono[i]==null)
			{
				Debug.Log("Hello");	
			
			}	
		
		}
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
