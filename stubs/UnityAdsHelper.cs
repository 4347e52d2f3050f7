// Stand-in for the Unity Ads video service: no video is shown and no reward is given.
using UnityEngine;

public class UnityAdsHelper
{
	public static void ShowAd(string zone)
	{
		Debug.Log("Ads: no video shown for " + zone + " (ad service stand-in)");
	}
}
