// Stand-ins for the AdMob plug-in (AdmobAd) and the Leadbolt plug-in (Ads): they reach no ad service and
// print one "ad: ..." line a call. An interstitial shows only if one was loaded, and showing uses it up.
using UnityEngine;

public class AdmobAd
{
	public enum BannerAdType { SmartBanner }
	public enum AdLayout { Bottom }

	static AdmobAd instance;
	bool interstitialLoaded;

	public static AdmobAd Instance() => instance ?? (instance = new AdmobAd());

	public void LoadBannerAd(BannerAdType type, AdLayout layout) => Debug.Log("ad: banner " + type + " loaded at " + layout);

	public void ShowBannerAd() => Debug.Log("ad: banner shown");

	public void LoadInterstitialAd(bool show)
	{
		interstitialLoaded = true;
		Debug.Log("ad: interstitial loaded");
	}

	public void ShowInterstitialAd()
	{
		if (interstitialLoaded)
			Debug.Log("ad: interstitial shown");
		interstitialLoaded = false;
	}
}

public static class Ads
{
	public static void ShowLeadboltIntertestial() => Debug.Log("ad: leadbolt interstitial shown");
}
