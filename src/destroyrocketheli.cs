using UnityEngine;

/// <summary>
/// Rocket that explodes on its first contact and damages the player or the helicopter.
/// </summary>
public class destroyrocketheli : MonoBehaviour
{
	public GameObject explosion;
	public GameObject dustparticle;
	public GameObject temp;
	public GameObject temp1;
	public int rocketdamage;
	public Vector3 notepos;
	public bool hit;
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Called every frame, but the object is removed 10 s after the first call at the latest.
		Destroy(this.gameObject, 10f);
	}

	private void OnCollisionEnter(Collision collision)
	{
		// Handles only the first collision with a tagged object below, so one rocket never deals
		// damage twice; an untagged contact leaves it live.
		if (!hit)
		{
			hit = collision.transform.tag == "enemey" || collision.transform.tag == "player" ||
				collision.transform.tag == "ground" || collision.transform.tag == "heli";
			if (collision.transform.tag == "enemey")
			{
				Destroy(this.transform.gameObject);
			}

			if (collision.transform.tag == "player")
			{
				Destroy(this.transform.gameObject);

				Instantiate(explosion, collision.transform.position, Quaternion.identity);
				collision.transform.GetComponent<damageplayer>().hiting(rocketdamage);
			}

			if (collision.transform.tag == "ground")
			{
				// Keeps the spawned effects so checkparticle on the ground can attach them to
				// itself.
				temp1 = Instantiate(explosion, collision.contacts[0].point, Quaternion.identity);
				temp = Instantiate(dustparticle, collision.contacts[0].point, Quaternion.identity);
				Destroy(this.transform.gameObject);
			}

			if (collision.transform.tag == "heli")
			{
				Instantiate(explosion, collision.contacts[0].point, Quaternion.identity);
				FindObjectOfType<heli>().hitrocket(rocketdamage);
				Destroy(this.transform.gameObject);
			}
		}
	}
}
