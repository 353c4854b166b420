/*
 * Spins a wheel about x at a rate tied to road speed, or turns the object about y at 90 degrees a
 * second when wheel is false.
 */
using UnityEngine;

public class Rotate : MonoBehaviour {

public bool wheel = true;
	
	void Update () {

		if (wheel)
			transform.Rotate(Vector3.right * TranslateA.speed * -100.0f * Time.deltaTime);
		else
			transform.Rotate(Vector3.up * 90 * Time.deltaTime);
	}
	void Destruir()
	{
		Destroy(gameObject);
	}
}
