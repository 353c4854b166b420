using UnityEngine;

/// <summary>
/// Scrolls the road: speed is shared and negative while moving forward, so -speedMaxima is the top
/// speed.
/// </summary>
public class TranslateA : MonoBehaviour {

static public float speed;
public GameObject[] autovias;
bool spawned;
bool brakeStarted;
float brakeStartSpeed;
int aceleracion = 5;
int freno = 15;
int speedMaxima = 101;

	
	void Start () 
	{
		// Unlisted car or brake values keep the base acceleration 5, top 101 and brake 15.
		if (PlayerPrefs.GetInt("car") == 1)
		{
			aceleracion = aceleracion + 2;
		}
		else if(PlayerPrefs.GetInt("car") == 2)
		{
			aceleracion = aceleracion + 4;
		}
		else if (PlayerPrefs.GetInt("car") == 3)
		{
			speedMaxima = speedMaxima + 10;
			aceleracion = aceleracion + 8;
		}
		else if (PlayerPrefs.GetInt("car") == 4)
		{
			speedMaxima = speedMaxima + 20;
			aceleracion = aceleracion + 10;
		}
		
		if (PlayerPrefs.GetInt("freno") == 1)
		{
			freno = freno + 2;
		}
		else if (PlayerPrefs.GetInt("freno") == 2)
		{
			freno = freno + 4;
		}
		else if (PlayerPrefs.GetInt("freno") == 3)
		{
			freno = freno + 6;
		}
		else if (PlayerPrefs.GetInt("freno") == 4)
		{
			freno = freno + 8;
		}
		
		
	}
	void Update () {
		if (Input.GetMouseButton(0) && speed < 0.1f)
		{
			if (!brakeStarted)
			{
				brakeStarted = true;
				brakeStartSpeed = speed;
			}
			// Braking raises speed toward zero by freno a second, but only 50 units below where the
			// touch began.
			if(Mathf.Abs(brakeStartSpeed) - Mathf.Abs(speed) < 50)
				speed += freno * Time.deltaTime;
		}
		else
		{
			brakeStarted = false;
		}
		// Speed keeps falling by aceleracion per second until it reaches -speedMaxima.
		if (speed > -speedMaxima)
		{
			speed = speed - aceleracion * Time.deltaTime;
		}
		transform.Translate(-Vector3.forward * Time.deltaTime * (speed));
 
		
		// Past z 400 one new road piece is spawned 950 units behind, once per piece.
		if(transform.position.z > 400 && !spawned)
		{
			Instantiate(autovias[Random.Range(0, autovias.Length)], transform.position + new Vector3(0, 0, -950), transform.rotation);
			spawned = true;
		}			
		
		
	}
	// speed is static and outlives a level load, so each level's road starts at rest.
	void OnLevelWasLoaded (int level)
	{
		speed = 0;
	}
	void Destruir ()
	{
		Destroy(gameObject);
			
	}
}
