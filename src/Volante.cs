/*
 * Cross-fades the steering wheel to its half-speed left or right animation from the keyboard axis
 * or tilt beyond 0.1, and back to center over 0.5 seconds otherwise.
 */
using UnityEngine;

public class Volante : MonoBehaviour
 {
	void Start () 
	{
		animation["left"].speed = 0.5f;
		animation["right"].speed = 0.5f;
	}
	
	void Update () 
	{

		// Left is tested first, so it wins when both sides read true.
		if (Input.GetAxis("Horizontal") < 0 || Input.acceleration.x < -0.1f)
		{
			animation.CrossFade("left");
		}
		else if (Input.GetAxis("Horizontal") > 0 || Input.acceleration.x > 0.1f)
		{
			animation.CrossFade("right");
		}
		else
		{
			animation.CrossFade("center", 0.5f);
		}
	}
}
