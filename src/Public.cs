using UnityEngine;
using System.Collections;

/// <summary>
/// Survives scene loads and, one second after start, asks for the banner and interstitial ads.
/// </summary>
public class Public : MonoBehaviour {

	void Start () {
		DontDestroyOnLoad(transform.gameObject);
		StartCoroutine(rutina());
	}

	private GoogleMobileAdsDemoScript googleMobileAdsDemoScript;

	/// <summary>
	/// The one-second wait lets the ads script set up before the requests.
	/// </summary>
	IEnumerator rutina()
	{
		yield return new WaitForSeconds (1);
		StartCoroutine ("Reqebanner");
		StartCoroutine ("Reqeinter");

	}
	void Reqebanner()
	{
		GoogleMobileAdsDemoScript.RequestBanner ();
	}
	void Reqeinter()
	{
		GoogleMobileAdsDemoScript.RequestInterstitial();
	}


	void showinter ()
	{
		GoogleMobileAdsDemoScript.ShowInterstitial ();
	}
	void showbaner ()
	{
		GoogleMobileAdsDemoScript.bannerView.Show();
	}
}
