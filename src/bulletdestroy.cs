using UnityEngine;

/// <summary>
/// Bullet that damages the player on contact and is removed on hitting the player or the ground.
/// </summary>
public class bulletdestroy : MonoBehaviour
{
    public float damgerate;
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	private void OnCollisionEnter(Collision col)
	{
		if (col.transform.tag =="player")
		{
			Destroy(this.transform.gameObject);
			// Destroy takes effect at the end of the frame, so the damage call after it still
			// runs.
			col.transform.GetComponent<damageplayer>().hiting(damgerate);
		}
		if (col.transform.tag == "ground")
		{
			Destroy(this.transform.gameObject);
		}
	}
}
