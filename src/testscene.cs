/*
 * Shows a debug screen with three immediate-mode GUI buttons that call AdmobAd or Ads when
 * pressed.
 */
using UnityEngine;

public class testscene : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnGUI()
	{
		// OnGUI runs once per GUI event, but GUI.Button returns true only on the click's release,
		// so each press fires once.
		if((GUI.Button(new Rect(50,50,100,100),"Banner Ad")))
		{
			AdmobAd.Instance().LoadBannerAd(AdmobAd.BannerAdType.SmartBanner, AdmobAd.AdLayout.Bottom);
			AdmobAd.Instance().ShowBannerAd();
			AdmobAd.Instance().ShowInterstitialAd();
		}

		if(GUI.Button(new Rect(50,150,100,100),"Instertitial Ad"))
		{
			AdmobAd.Instance().LoadInterstitialAd(false);
		}

		if(GUI.Button(new Rect(50,250,100,100),"Leatbold Ad"))
		{
			Ads.ShowLeadboltIntertestial();
		}
	
	}
}
