/*
 * Drives the police car relative to road speed and stores its distance to the player in the static
 * distance. It moves at 2.5 times its own speed while farther than distanceMAX or during bullet
 * time. TiempoBala slows the whole game briefly, with sounds and a blur object.
 */
using UnityEngine;
using System.Collections;

public class TranslatePolice : MonoBehaviour {

	public float speed;
	GameObject Player;
	bool bulletTime;
	public float distanceMAX;
	static public float distance;
	public GameObject bulletSoundGO;
	public AudioClip bulletStartSound;
	public AudioClip bulletEndSound;
	public AudioClip dolorSound;
	public GameObject blurGO;
	
	void Start () {
		speed = speed * 3;
		Player = GameObject.FindGameObjectWithTag("Player");
		blurGO.SetActive(false);
	}
	
	void Update () 
	{
		distance = Vector3.Distance(Player.transform.position, transform.position);
		if (distance > distanceMAX || bulletTime)
			transform.Translate(-Vector3.forward * Time.deltaTime * (-speed * 2.5f - TranslateA.speed));
		else
			transform.Translate(-Vector3.forward * Time.deltaTime * (-speed - TranslateA.speed));
	}
	IEnumerator TiempoBala()
	{
		// Calls made while bullet time is active do nothing.
		if(!bulletTime)
		{
			bulletTime = true;
			Time.timeScale = 0.3f;
			bulletSoundGO.audio.PlayOneShot(bulletStartSound);
			blurGO.SetActive(true);
			// Both waits use scaled time, so 1 second at timeScale 0.3 lasts about 3.3 real
			// seconds.
			yield return new WaitForSeconds(0.1f); 
			bulletSoundGO.audio.PlayOneShot(dolorSound);
			yield return new WaitForSeconds(0.9f);
			Time.timeScale = 1f;
			bulletSoundGO.audio.PlayOneShot(bulletEndSound);

			blurGO.SetActive(false);
			bulletTime = false;
		}
	}
}
