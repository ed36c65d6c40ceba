using UnityEngine;

/// <summary>
/// Takes the explosion and dust spawned by a rocket that hit this object and parents them here so
/// they move with it.
/// </summary>
public class checkparticle : MonoBehaviour
{

	public GameObject dustparticle;
	public GameObject explosionparticle;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	private void OnCollisionEnter(Collision other)
	{
		if (other.transform.tag =="RocketHeli")
		{
	         // These come from the rocket, which only sets them on a ground hit and may handle the
	         // hit after this; unset, there is nothing to attach.
	         dustparticle =  other.transform.GetComponent<destroyrocketheli>().temp;
	         explosionparticle = other.transform.GetComponent<destroyrocketheli>().temp1;
			if (explosionparticle && dustparticle)
			{
				explosionparticle.transform.parent = this.transform;
				dustparticle.transform.parent = this.transform; 
			}
		}
	}
}
