/*
 * Moves a traffic car relative to the road speed and, outside the menu, destroys it once it is 25
 * units past the player in z. While FisicaYLuces runs, it shakes the car and turns on both lights
 * for half a second. Otherwise its tilt and height are reset every frame.
 */
using UnityEngine;
using System.Collections;

public class TranslateCar : MonoBehaviour {

	public float speed;
	GameObject Player;
	public bool inMenu;
	bool chocado;
	float YposicionInit;
	public GameObject luz1;
	public GameObject luz2;

	void Start () 
	{
		// Tripled once here, so the inspector value is a third of the speed used.
		speed = speed * 3;
		Player = GameObject.FindGameObjectWithTag("Player");
		YposicionInit = transform.localPosition.y;
		luz1.light.enabled = false;
		luz2.light.enabled = false;
	}
	void Update () 
	{
		// Speed 60 with road speed -80 gives a factor of 20, so the car moves 20 units a second
		// along local -z.
		transform.Translate(-Vector3.forward * Time.deltaTime * (-speed - TranslateA.speed));
		
		if (!inMenu)
			if(transform.position.z - 25 > Player.transform.position.z)
				Destroy(gameObject);


		if (chocado)
		{
			// Quaternion components are written directly, ping-ponging z between 0 and 0.01 and x
			// between 0 and 0.1 for a small wobble.
			Quaternion rotZ = transform.localRotation;
			rotZ.z = Mathf.PingPong(Time.time, 0.01f);
			transform.localRotation = rotZ;
			Quaternion rotX = transform.localRotation;
			rotX.x = Mathf.PingPong(Time.time, 0.1f);
			transform.localRotation = rotX;
		}
		else
		{
			Quaternion rotZ = transform.localRotation;
			rotZ.z = 0;
			transform.localRotation = rotZ;
			Quaternion rotX = transform.localRotation;
			rotX.x = 0;
			transform.localRotation = rotX;
			Vector3 pos = transform.localPosition;
			pos.y = YposicionInit;
			transform.localPosition = pos;
		}
	}
	IEnumerator FisicaYLuces()
	{
		chocado = true;
		luz1.light.enabled = true;
		luz2.light.enabled = true;
		yield return new WaitForSeconds(0.5f);
		chocado = false;
		luz1.light.enabled = false;
		luz2.light.enabled = false;
	}
}
