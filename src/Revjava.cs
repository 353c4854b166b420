/*
 * Keeps a RevMob object across scenes. Awake fills per-platform app ids, and Startsesion starts
 * the session and enables test ads. SHowbaner and FullScreen show ads only when IsDevice is true.
 * The remaining methods only write log lines.
 */
using UnityEngine;
using System.Collections.Generic;

public class Revjava : MonoBehaviour {
	private Dictionary<string, string> APP_IDS = new Dictionary<string, string>();
	#region Revmob SDK
	private RevMob revmob;
	#endregion
	
	#region Banners objects
	private RevMobBanner banner;
	#endregion


	
	#region Unity basic method
	void Awake() {
		DontDestroyOnLoad(transform.gameObject);
		// These keys and values are the dictionary handed to RevMob.Start.
		APP_IDS["Android"] = "YOUR_ANDROID_APP_ID";
		APP_IDS["IOS"] = "YOUR_IOS_APP_ID";
	}

	#endregion
	
	
	#region RevMob SDK Buttons methods
	/// <summary>
	/// Must run before SHowbaner or FullScreen, since they call methods on revmob, which stays null
	/// until Start returns an object.
	/// </summary>
	void Startsesion() {
		revmob = RevMob.Start(APP_IDS, "Publicidad");
		
		// On a null result, environment printing and testing mode are skipped.
		if(revmob != null)
		{
			revmob.PrintEnvironmentInformation();
			revmob.SetTestingMode(RevMob.Test.WITH_ADS);
		}
	}


	
	void SHowbaner() {
		if(revmob.IsDevice()) {
			Debug.Log("[RevMob Sample App - JavaScript] Show Banner");
			revmob.ShowBanner();
		}	
	}
	
	
	void FullScreen() {
		if(revmob.IsDevice()) {
			Debug.Log("[RevMob Sample App - JavaScript] Show Fullscreen");
			var fullscreen = revmob.CreateFullscreen();
			fullscreen.Show();
			fullscreen = null;
		}
	}
	#endregion
	
	#region Delegates methods  to manage ads events
	/// <summary>
	/// Each handler from here on only logs the event; the arguments are not read.
	/// </summary>
	void SessionIsStarted () {
		Debug.Log ("[RevMob Sample App - javascript] Session Started");
	}
	
	void SessionNotStarted (object message) {
		Debug.Log ("[RevMob Sample App - javascript] Session not started");
	}
	
	void AdDidReceive (object adUnitType) {
		Debug.Log ("[RevMob Sample App - JavaScript] Ad did received");
	}
	
	void AdDidFail (object adUnitType) {
		Debug.Log ("[RevMob Sample App - JavaScript] Ad did fail");
	}
	
	void AdDisplayed (object adUnitType) {
		Debug.Log ("[RevMob Sample App - JavaScript] Ad displayed");
	}
	
	void UserClickedInTheAd (object adUnitType) {
		Debug.Log ("[RevMob Sample App - JavaScript] Ad clicked");
	}
	
	void UserClosedTheAd (object adUnitType) {
		Debug.Log ("[RevMob Sample App - JavaScript] Ad closed");
	}
	
	void EulaIsShown () {
		Debug.Log ("[RevMob Sample App - JavaScript] Eula is Shown");
	}

	void EulaAccepted () {
		Debug.Log ("[RevMob Sample App - JavaScript] Eula accepted");
	}
	
	void EulaRejected () {
		Debug.Log ("[RevMob Sample App - JavaScript] Eula rejected");
	}
	#endregion
}
