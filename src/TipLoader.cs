/*
 * Shows one tip from Constants.TIPS, chosen at random at start; the upper bound is exclusive, so
 * every index is valid.
 */
using UnityEngine;
using UnityEngine.UI;

public class TipLoader : MonoBehaviour {

	public Text lbl_Tip;

	void Start () {
		int index = Random.Range(0, Constants.TIPS.Length);
		this.lbl_Tip.text = Constants.TIPS[index];
	}

}
