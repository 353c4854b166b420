/*
 * Splits the time since the level loaded into minutes and seconds each frame. GameOver shows that
 * time with a point total equal to the whole seconds, resets the car pref and loads level 1.
 */
using UnityEngine;
using System.Collections;

public class Timer : MonoBehaviour {

	long seconds;
	long minutes;
	long leftoverSeconds;
	public GameObject Points;
	int pointsInt;
	
	void Start () {
		guiText.enabled = false;
		Points.guiText.enabled = false;
	}
	
	void Update () {
		seconds = (long)Time.timeSinceLevelLoad;
		minutes = seconds / 60;
		leftoverSeconds = (seconds - minutes * 60);
	}

	IEnumerator GameOver()
	{
		guiText.enabled = true;
		Points.guiText.enabled = true;
		// Pads single-digit seconds: 125 seconds shows as 02:05 min.
		if (leftoverSeconds < 10)
			guiText.text = minutes.ToString("00") + ":0" + leftoverSeconds + " min";
		else
			guiText.text = minutes.ToString("00") + ":" + leftoverSeconds + " min";

		pointsInt = Mathf.RoundToInt(seconds);
		Points.guiText.text = pointsInt + " POINTS";
		// WaitForSeconds counts scaled time, so a lowered timeScale lengthens this pause.
		yield return new WaitForSeconds(0.2f);
		PlayerPrefs.SetInt("car", 0);
		PlayerPrefs.Save();
		Application.LoadLevel(1);
	}

	void scoreReported(bool success) {
	}
}
