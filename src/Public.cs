/*
 * Survives scene loads and, one second after Start, asks GoogleMobileAdsDemoScript for a banner
 * and an interstitial; showinter and showbaner then display those ads.
 */
using UnityEngine;
using System.Collections;

public class Public : MonoBehaviour {

	void Start () {
		DontDestroyOnLoad(transform.gameObject);
		StartCoroutine(rutina());
	}

	private GoogleMobileAdsDemoScript googleMobileAdsDemoScript;

	IEnumerator rutina()
	{
		yield return new WaitForSeconds (1);
		StartCoroutine ("RequestBanner");
		StartCoroutine ("RequestInterstitial");

	}
	void RequestBanner()
	{
		GoogleMobileAdsDemoScript.RequestBanner ();
	}
	void RequestInterstitial()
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
