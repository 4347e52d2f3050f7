// Stand-in for the MoPub ad service: no ad is shown, and it says so.
using UnityEngine;

public class AdsManager : SingeltonBase<AdsManager>
{
	public void RequestForMopubAd()
	{
		Debug.Log("Ads: no ad requested (ad service stand-in)");
	}

	public void ShowMopubAdOnLevelEnd()
	{
		Debug.Log("Ads: no ad shown (ad service stand-in)");
	}

	public void DisplayAd()
	{
		Debug.Log("Ads: no ad shown (ad service stand-in)");
	}
}
