// Stand-in for the RevMob SDK, not the SDK: there is no ad network; it logs what it would do and calls the game back by SendMessage.
using System.Collections.Generic;
using UnityEngine;

public class RevMob
{
	public enum Test { WITH_ADS }
	Dictionary<string, string> appIds;
	GameObject listener;

	public static RevMob Start(Dictionary<string, string> appIds, string gameObjectName)
	{
		var session = new RevMob { appIds = appIds, listener = GameObject.Find(gameObjectName) };
		Debug.Log("RevMob: session started");
		session.listener.SendMessage("SessionIsStarted");
		return session;
	}

	public void PrintEnvironmentInformation() => Debug.Log("RevMob: app ids " + string.Join(", ", appIds));
	public void SetTestingMode(Test mode) => Debug.Log("RevMob: testing mode " + mode);
	// It stands in for the SDK on a phone.
	public bool IsDevice() => true;

	public void ShowBanner()
	{
		Debug.Log("RevMob: banner shown");
		listener.SendMessage("AdDisplayed", "banner");
	}

	public RevMobFullscreen CreateFullscreen() => new RevMobFullscreen { listener = listener };
}

public class RevMobBanner { }

public class RevMobFullscreen
{
	internal GameObject listener;

	public void Show()
	{
		Debug.Log("RevMob: fullscreen shown");
		listener.SendMessage("AdDisplayed", "fullscreen");
	}
}
