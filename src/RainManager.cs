/*
 * Runs an endless weather cycle. After a random wait, it flashes a thunder light with a sound,
 * then emits rain particles and rain audio for a random time, stops them and schedules the next
 * wait. The static rainFog flag is toggled at rain start and end. Update eases fog density toward
 * fogMAX while the flag is set and back to the density captured in Start otherwise.
 */
using UnityEngine;
using System.Collections;

public class RainManager : MonoBehaviour {
	
	public int rainMIN;
	public int rainMAX;
	public int nextRainMIN;
	public int nextRainMAX;
	public float thunderTime;
	public float volumenRainSound;
	public AudioClip thunderSound;
	public GameObject thunderLight;
	public GameObject FX_Rain;
	float fogInit;
	static public bool rainFog;
	public float fogMAX;
	public float timeChangeFog;
	void Awake () 
	{
		thunderLight.light.enabled = false;
		FX_Rain.audio.volume = 0;
		FX_Rain.particleEmitter.emit= false;
	}
	
	void Start () 
	{
		// Captured before any rain, so it is the density fog returns to.
		fogInit = RenderSettings.fogDensity;
		rainFog = false;
		StartCoroutine(WaitRain());
	}
	IEnumerator WaitRain()
	{
		// Random.Range with int arguments excludes the maximum: 10 and 20 give a whole 10 to 19
		// seconds.
		yield return new WaitForSeconds(Random.Range(nextRainMIN, nextRainMAX));
		StartCoroutine(Rain());
	}
	IEnumerator Rain()
	{
		// Toggled, not set, so the start and end toggles pair up from the false set in Start.
		rainFog = !rainFog;
		audio.PlayOneShot(thunderSound);
		thunderLight.light.enabled = true;
		yield return new WaitForSeconds(thunderTime);
		thunderLight.light.enabled = false;
		FX_Rain.particleEmitter.emit= true;
		FX_Rain.audio.volume = volumenRainSound;
		yield return new WaitForSeconds(Random.Range(rainMIN, rainMAX));
		FX_Rain.particleEmitter.emit= false;
		FX_Rain.audio.volume = 0;
		rainFog = !rainFog;
		PrepareNextRain();
	}
	void PrepareNextRain()
	{
		StartCoroutine(WaitRain());
	}
	
	void Update()
	{
		if (rainFog)
			RenderSettings.fogDensity = Mathf.Lerp(RenderSettings.fogDensity, fogMAX, timeChangeFog * Time.deltaTime);
		else
		{
			// Density drifts back slowly, as it rose.
			RenderSettings.fogDensity = Mathf.Lerp(RenderSettings.fogDensity, fogInit, timeChangeFog * Time.deltaTime);
			// Lerp from 0 gives volume times t, so with t of 0.02 the volume drops to 2 percent
			// each frame.
			FX_Rain.audio.volume = Mathf.Lerp(0, FX_Rain.audio.volume, timeChangeFog * Time.deltaTime);
		}	
	}
}
