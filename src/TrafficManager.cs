using UnityEngine;

public class TrafficManager : MonoBehaviour {

	public GameObject[] Tandas;
	public float time;
	int i;
	int j;
	public GameObject[] Nitros;
	public float nitroTimeMIN;
	public float nitroTimeMAX;

	void InstanciaTrafico () 
	{
		i = Random.Range(0, Tandas.Length);
		Instantiate(Tandas[i]);
	}
	void InstanciaNitro () 
	{
		j = Random.Range(0, Nitros.Length);
		Instantiate(Nitros[j]);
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
