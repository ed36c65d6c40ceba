using UnityEngine;

/// <summary>
/// Moves the road under the car; its top speed drops while the car is held up by an enemy.
/// </summary>
public class RoadMOvment : MonoBehaviour
{
	public float maxspeed;
}
