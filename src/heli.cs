using UnityEngine;

/// <summary>
/// Helicopter that rockets wear down; it is removed when its health runs out.
/// </summary>
public class heli : MonoBehaviour
{
	public float health = 100;

	public void hitrocket(float damage)
	{
		health -= damage;
		if (health <= 0)
		{
			Destroy(this.gameObject);
		}
	}
}
