/*
 * Moves a menu car by its tripled speed against road speed and puts it back at its starting z once
 * it passes z = -300, looping it.
 */
using UnityEngine;

public class TranslateCarMenu : MonoBehaviour {

	public float speed;
	GameObject Player;
	float ZposicionInit;

	void Start () 
	{
		speed = speed * 3;
		Player = GameObject.FindGameObjectWithTag("Player");
		ZposicionInit = gameObject.transform.position.z;
	}
	void Update () 
	{
		transform.Translate(-Vector3.forward * Time.deltaTime * (-speed - TranslateA.speed));

		if (transform.position.z < -300)
		{
			Vector3 pos = transform.position;
			pos.z = ZposicionInit;
			transform.position = pos;

		}
	}
}
