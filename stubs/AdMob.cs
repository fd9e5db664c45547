// Stand-in for the AdMob banner and interstitial plug-in: no ad network is reached, so each call
// prints what it would show.
using UnityEngine;

public class AndroidAdMobBannerInterstitial : MonoBehaviour
{
	public void loadAd()
	{
		Debug.Log("ad: interstitial loaded");
	}

	public void ShowBanner()
	{
		Debug.Log("ad: banner shown");
	}
}
