/*
 * Spawns a random traffic prefab every time seconds and a random nitro prefab on a repeating
 * interval, both starting at once.
 */
using UnityEngine;

public class TrafficManager : MonoBehaviour {

	public GameObject[] Tandas;
	public float time;
	public GameObject[] Nitros;
	public float nitroTimeMIN;
	public float nitroTimeMAX;

	void InstanciaTrafico () 
	{
		// The int Random.Range excludes Length, so every index from 0 to Length - 1 can be drawn.
		Instantiate(Tandas[Random.Range(0, Tandas.Length)]);
	}
	void InstanciaNitro () 
	{
		Instantiate(Nitros[Random.Range(0, Nitros.Length)]);
	}
	/// <summary>
	/// The nitro interval is drawn once, not per spawn.
	/// </summary>
	void Start () 
	{
		InvokeRepeating("InstanciaTrafico", 0, time);
		InvokeRepeating("InstanciaNitro", 0, Random.Range(nitroTimeMIN, nitroTimeMAX));
	}
}
