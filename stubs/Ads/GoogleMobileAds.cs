// Stand-in for the Google Mobile Ads SDK and its sample script, not the SDK: there is no ad network; it logs what it would do.
using UnityEngine;

public class GoogleMobileAdsDemoScript
{
	public static BannerView bannerView;
	static bool interstitialLoaded;

	public static void RequestBanner()
	{
		bannerView = new BannerView();
		Debug.Log("Google ads: banner requested");
	}

	public static void RequestInterstitial()
	{
		interstitialLoaded = true;
		Debug.Log("Google ads: interstitial loaded");
	}

	public static void ShowInterstitial() => Debug.Log(interstitialLoaded ? "Google ads: interstitial shown" : "Google ads: no interstitial loaded");
}

public class BannerView
{
	public void Show() => Debug.Log("Google ads: banner shown");
}
