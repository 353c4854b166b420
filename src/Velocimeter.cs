/*
 * Turns the gauge's parent by 16 degrees a second while the button is held or Player reports wall
 * braking, if its y angle is above the threshold, until 50 units of speed are shed. Otherwise it
 * turns back 8 degrees a second while road speed is above -100.
 */
using UnityEngine;

public class Velocimeter : MonoBehaviour {

Quaternion rotacion;
float brakeStartSpeed;
bool brakeStarted;
static public bool frenandose;

	void Start () {
		rotacion = transform.parent.rotation;
	}
	
	void Update () {
		
		if ((Input.GetMouseButton(0) || frenandose) && transform.parent.localEulerAngles.y > 85.18819f)
		{
			if (!brakeStarted)
			{
				brakeStarted = true;
				brakeStartSpeed = TranslateA.speed;
			}
			if(Mathf.Abs(brakeStartSpeed) - Mathf.Abs(TranslateA.speed) < 50)
				transform.parent.Rotate(Vector3.up, 16 * Time.deltaTime);
		}
		else
		{
			brakeStarted = false;
			if(TranslateA.speed > -100)
				transform.parent.Rotate(-Vector3.up, 8 * Time.deltaTime);
		}
		// Near rest the needle snaps back to the rotation recorded in Start.
		if (TranslateA.speed > -1)
			transform.parent.rotation = rotacion;
	}
}
