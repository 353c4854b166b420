/*
 * Moves the player car sideways each frame from tilt or the horizontal axis, scaled by the shared
 * road speed in TranslateA.speed, and clamps it between the IzqXPos and DchXPos transforms.
 * Touching either edge turns on the guardrail sound and sparks. It also raises the negative road
 * speed toward zero and sets Velocimeter.frenandose so the gauge reacts. Separately, it moves the
 * brake GUI texture to the first touch and lets gravity pull the CharacterController down.
 */
using UnityEngine;

public class Player : MonoBehaviour {


	/// <summary>
	/// Divides sideways movement, so a larger value steers more slowly.
	/// </summary>
	public float speed = 6.0f;
	public float gravity = 20.0f;
	public Transform IzqXPos; // posicion izquierda borde de pantalla
	public Transform DchXPos; // posicion derecha borde de pantalla
	private Vector3 moveDirection = Vector3.zero;
	private CharacterController controller;
	
	// guardaraíles
	public GameObject guardaRailSoundGO;
	public GameObject guardaRailParticlesIZQ;
	public GameObject guardaRailParticlesDCH;
	public GameObject guardaRailParticlesIZQ2;
	public GameObject guardaRailParticlesDCH2;
	public bool ControlMovil;
	// frenazo contra paredes (para reproducir ruido de frenazo)
	private bool brakeStarted;
	private float brakeStartSpeed;
	
	public GUITexture frenoGUI;

	void Start () {
		// 0,0,0 para poder comprobar si realmente la posición del dedo que buscamos es la que toca y
		// no la que no toca nadando en el limbo
		frenoGUI.transform.position = Vector3.zero;
		controller = (CharacterController)GetComponent("CharacterController");
		guardaRailSoundGO.audio.volume = 0;
		guardaRailParticlesIZQ.particleEmitter.emit= false;
		guardaRailParticlesDCH.particleEmitter.emit= false;
		guardaRailParticlesIZQ2.particleEmitter.emit= false;
		guardaRailParticlesDCH2.particleEmitter.emit= false;
		
		// GetInt gives 0 for a missing key, which takes the else branch: speed becomes 15, against
		// 12, 10 or 8 for vol 1, 2 or 3.
		int vol = PlayerPrefs.GetInt("vol");
		if (vol == 1)
		{
			speed = speed + 6;
		}
		else if (vol == 2)
		{
			speed = speed + 4;
		}
		else if (vol == 3)
		{
			speed = speed + 2;
		}
		else
		{
			speed = speed + 9;
		}
	}
	
	
	void Update()
	{
		if (ControlMovil)
		transform.position = transform.position - new Vector3(Input.acceleration.x * Time.deltaTime * -(TranslateA.speed * 4.5f) / (speed), 0, 0);
		else
		transform.position = transform.position - new Vector3(Input.GetAxis("Horizontal") * Time.deltaTime * -(TranslateA.speed * 4.5f) / (speed), 0, 0);
		
		if (transform.position.x <= IzqXPos.position.x || transform.position.x >= DchXPos.position.x)
		{
			var xPos = Mathf.Clamp(transform.position.x, IzqXPos.position.x, DchXPos.position.x);
			transform.position = new Vector3(xPos, transform.position.y, transform.position.z);
			guardaRailSoundGO.audio.volume = 1;
			// The sign of the clamped x picks which side's sparks show: negative x lights the DCH
			// pair, otherwise the IZQ pair.
			if (xPos < 0)
			{
				guardaRailParticlesDCH.particleEmitter.emit= true;
				guardaRailParticlesDCH2.particleEmitter.emit= true;
			}
			else
			{
				guardaRailParticlesIZQ.particleEmitter.emit= true;
				guardaRailParticlesIZQ2.particleEmitter.emit= true;
			}
			
			// Road speed stays below 0.1 while moving; the first frame on the rail records it, and
			// 15 per second is added until 50 units have been shed, so a start at -80 stops adding
			// at -30.
			if (TranslateA.speed < 0.1f)
			{
				Velocimeter.frenandose = true;
				if (!brakeStarted)
				{
					brakeStarted = true;
					brakeStartSpeed = TranslateA.speed;
				}
				if(Mathf.Abs(brakeStartSpeed) - Mathf.Abs(TranslateA.speed) < 50)
					TranslateA.speed += 15 * Time.deltaTime;
			}
		}
		else
		{
			// Clearing the flag lets the next rail contact record a fresh starting speed.
			brakeStarted = false;
			Velocimeter.frenandose = false;
			guardaRailSoundGO.audio.volume = 0;
			guardaRailParticlesDCH.particleEmitter.emit= false;
			guardaRailParticlesIZQ.particleEmitter.emit= false;
			guardaRailParticlesDCH2.particleEmitter.emit= false;
			guardaRailParticlesIZQ2.particleEmitter.emit= false;
		}
		if (Input.touchCount > 0)
		{
			frenoGUI.enabled = true;
			// Rect is a struct, so each edited copy has to be written back to pixelInset.
			Rect a = frenoGUI.pixelInset;
			a.x = Input.GetTouch (0).position.x;
			frenoGUI.pixelInset = a;

			Rect b = frenoGUI.pixelInset;
			b.y = Input.GetTouch (0).position.y;
			frenoGUI.pixelInset = b;
		}
		else
		{
			frenoGUI.enabled = false;
		}
		// The x and z of moveDirection are never set here, so Move only applies the accumulated
		// downward fall.
		moveDirection.y = moveDirection.y - gravity * Time.deltaTime;
		controller.Move(moveDirection * Time.deltaTime);
	}
}
