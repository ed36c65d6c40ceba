/*
 * Spawns pickups on timers. Every frame it adds elapsed time to two counters. After 50 s it places
 * a rocket prefab at a random rocket point, and after more than 40 s a health prefab at a random
 * health point; each counter then restarts from zero. Integer Random.Range excludes its maximum,
 * so the index stays inside each array.
 */
using System;
using UnityEngine;

public class Rocketgenrate : MonoBehaviour
{
	public GameObject rocketgenrate;
	public Transform[] rocketpoint;
	public Transform[] healthpoint;
	public GameObject healthgenrate;
	
	public float rockettimer;
	public float healthtimer;
	// Use this for initialization
	void Start ()
	{
		
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		rockettimer += Time.deltaTime;
		if (rockettimer >= 50)
		{
			int rocketpointindex = UnityEngine.Random.Range(0, rocketpoint.Length);
			Instantiate(rocketgenrate, rocketpoint[rocketpointindex].transform.position,Quaternion.identity);
			rockettimer = 0f;
		}
		healthtimer += Time.deltaTime;
		if (healthtimer > 40)
		{
			int healthpointindex = UnityEngine.Random.Range(0, healthpoint.Length);
			Instantiate(healthgenrate, healthpoint[healthpointindex].transform.position,Quaternion.identity);
			healthtimer = 0f;
		}
	}
}
