/*
 * Lets the player skip the level preview: the skip button requests an ad, then switches to
 * gameplay through the manager's PreviewingLevels, which Start looks up.
 */
using UnityEngine;

public class PreviewCanvas : MonoBehaviour {
	
	
	private PreviewingLevels previewData;
	
	// Use this for initialization
	void Start () {
		previewData= GameObject.FindWithTag("Manager").GetComponent<PreviewingLevels>();
	}
	
	public void SkipButton()
	{
		SingeltonBase<AdsManager>.Instance.RequestForMopubAd();
		previewData.SwitchToGamePlay();
	}
}
