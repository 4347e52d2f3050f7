using UnityEngine;
using UnityEngine.UI;


public class SilhoutteController : MonoBehaviour {

	//this script is attached to those caves behind which there are still some new animals to be unlocked, the animals unlock after pressing left and right arrows on cave selection

	void Start () {
	
	}
	
	void Update () {
	
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag.Equals("Player"))
		{
			GameObject Note = (GameObject)Instantiate(Resources.Load("uGUIMenus/DecorateHomePopup"));
			// The name must contain "Silhoutte". For example, "foxSilhoutte" shows "Fox".
			string name = this.name.Remove(this.name.IndexOf("Silhoutte"));
			Note.transform.FindChild("Panel/lbl_congratulations").GetComponent<Text>().text = "Find \n" + name.Substring(0,1).ToUpper() + name.Substring(1) + "\n in the \nworld to unlock";
		}
	}
}
