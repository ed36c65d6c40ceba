using UnityEngine;

/// <summary>
/// Level flow: shows the level-failed panel when the player's car is lost.
/// </summary>
public class Gamemanager : MonoBehaviour
{
	public GameObject levelfailedpanel;

	public void levelfailed()
	{
		levelfailedpanel.SetActive(true);
	}
}
