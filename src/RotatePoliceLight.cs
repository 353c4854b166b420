/*
 * Spins the object about its y axis at 450 degrees per second.
 */
using UnityEngine;

public class RotatePoliceLight : MonoBehaviour {

	void Update () {
		transform.Rotate(Vector3.up * 450 * Time.deltaTime);
	}
}
