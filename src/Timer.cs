using UnityEngine;
using System.Collections;

public class Timer : MonoBehaviour {

	long seconds;
	long minutes;
	long secondsAux;
	public GameObject Points;
	int pointsInt;
	
	void Start () {
		guiText.enabled = false;
		Points.guiText.enabled = false;
	}
	
	void Update () {
		// Score is whole seconds since the level loaded, split into minutes and leftover seconds.
		seconds = (long)Time.timeSinceLevelLoad;
		minutes = seconds / 60;
		secondsAux = (seconds - minutes * 60);
	}

	IEnumerator GameOver()
	{
		guiText.enabled = true;
		Points.guiText.enabled = true;
		if (secondsAux < 10)
			guiText.text = minutes.ToString("00") + ":0" + secondsAux + " min";
		else
			guiText.text = minutes.ToString("00") + ":" + secondsAux + " min";

		pointsInt = Mathf.RoundToInt(seconds);
		Points.guiText.text = pointsInt + " POINTS";
		// Short pause so the result shows before scene 1 loads; the car choice is reset to 0.
		yield return new WaitForSeconds(0.2f);
		PlayerPrefs.SetInt("car", 0);
		PlayerPrefs.Save();
		Application.LoadLevel(1);
	}

	void scoreReported(bool success) {
	}
}
