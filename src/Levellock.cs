/*
 * Runs the car-selection and level-choice screens. Start reads a saved comma-separated lock
 * string, one entry per car, and the diamond balance. A "0" entry hides that car's lock overlay
 * (child 0), and a car counts as locked while its overlay is active. nextclick and backbuttonclick
 * move count between 0 and 3, save it, and show only that car; they also point SelectgunS at the
 * car's gun mounts. vechicleclick buys the shown car with diamonds. classicclk stores a level, and
 * loadselectedlevel loads it after a delay.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Levellock : MonoBehaviour
{
	public Text carscore;

	public int diamondScore;
	public GameObject[] cars;
	public GameObject[] carslock;
	public GameObject[] carsspecix;
	public int count;
	public string[] splitstring;
	public Text locktext;
	public int[] carprices;

	public GameObject selectionpanel;
	public GameObject levelpanel;
	public Button nextlevelbtn;
	public Button levelnext;
	public GameObject Load;
	public int selectedlevel;
	void Start()
	{
		if (!PlayerPrefs.HasKey("carslock"))
		{
			PlayerPrefs.SetString("carslock", "0,1,1,1");
		}
		
		// Splits on the comma character, so "0,1,1,1" gives four entries and opens only car 0.
		// Entries other than "0" leave the overlay as the scene set it.
		splitstring = PlayerPrefs.GetString("carslock").Split(","[0]);
		for (int i = 0; i < splitstring.Length; i++)
		{
			if (splitstring[i] == "0")
			{
				carslock[i].transform.GetChild(0).gameObject.SetActive(false);
			}
			else
			{
				
			}
		}

		// On first run this saves the inspector value, so that value becomes the starting balance
		// read back below.
		if (!PlayerPrefs.HasKey("diamondscore"))
		{
			PlayerPrefs.SetInt("diamondscore", diamondScore);
		}

		diamondScore = PlayerPrefs.GetInt("diamondscore");
		Load.SetActive(false);

	}

	// Update is called once per frame
	void Update()
	{
		carscore.text = diamondScore.ToString();
		// The Next button works only while the shown car's overlay is hidden, so a locked car
		// can't be taken forward until bought.
		if (carslock[count].transform.GetChild(0).transform.gameObject.activeInHierarchy)
		{
			nextlevelbtn.GetComponent<Button>().enabled = false;
		}

		if (!carslock[count].transform.GetChild(0).transform.gameObject.activeInHierarchy)
		{
			nextlevelbtn.GetComponent<Button>().enabled = true;
			
		}

		// The level button stays off until classicclk has stored a level of 1 or more.
		if (PlayerPrefs.GetInt("LL") < 1)
		{
			levelnext.GetComponent<Button>().enabled = false;
		}
		else
		{
			levelnext.GetComponent<Button>().enabled = true;
		}
	}

	public void nextclick()
	{
		locktext.gameObject.SetActive(false);
		// Stops at index 3, the last car vechicleclick handles; at 3 the click just reapplies car
		// 3.
		if (count < 3)
		{
			count++;
		}
		else
		{
			count = 3;
		}

		PlayerPrefs.SetInt("selectcar", count);
		// Each car's first child holds two mount points as children 0 and 1; the shop shows the
		// equipped gun on both.
		for (int i = 0; i < 2; i++)
		{
			FindObjectOfType<SelectgunS>().gunpoints[i] =
				cars[count].transform.GetChild(0).transform.GetChild(i).transform.gameObject;
		}

		// Only the selected index keeps its car, lock panel and spec panel active.
		for (int i = 0; i < cars.Length; i++)
		{
			if (i == count)
			{
				cars[count].gameObject.SetActive(true);
				carslock[count].gameObject.SetActive(true);
				carsspecix[count].gameObject.SetActive(true);
			}
			else
			{
				cars[i].gameObject.SetActive(false);
				carslock[i].gameObject.SetActive(false);
				carsspecix[i].gameObject.SetActive(false);
			}
			
		}
	}

	public void backbuttonclick()
	{
		locktext.gameObject.SetActive(false);
		if (count > 0)
		{
			count--;
		}
		else
		{
			count = 0;
		}

		PlayerPrefs.SetInt("selectcar", count);
		for (int i = 0; i < 2; i++)
		{
			FindObjectOfType<SelectgunS>().gunpoints[i] =
				cars[count].transform.GetChild(0).transform.GetChild(i).transform.gameObject;
		}

		for (int i = 0; i < cars.Length; i++)
		{
			if (i == count)
			{
				cars[count].gameObject.SetActive(true);
				carslock[count].gameObject.SetActive(true);
				carsspecix[count].gameObject.SetActive(true);
			}
			else
			{
				cars[i].gameObject.SetActive(false);
				carslock[i].gameObject.SetActive(false);
				carsspecix[i].gameObject.SetActive(false);
			}
			
		}
	}
	public void levelbtnclik()
	{
		selectionpanel.gameObject.SetActive(false);
		levelpanel.gameObject.SetActive(true);
	}

	public void vechicleclick()
	{
		Debug.Log("click");
		// Acts only while the overlay shows the car as locked; car 0 has no branch because it
		// starts unlocked.
		if (carslock[count].transform.GetChild(0).gameObject.activeInHierarchy)
		{
			if (count == 1)
			{
				// With too few diamonds nothing changes. Example: price 500 and balance 700 leave
				// 200, which is saved at once.
				if (diamondScore >= carprices[count])
				{
					diamondScore -= carprices[count];
					PlayerPrefs.SetInt("diamondscore", diamondScore);
					Debug.Log(PlayerPrefs.GetInt("diamondscore"));
					carslock[count].transform.GetChild(0).gameObject.SetActive(false);
					// Each purchase writes a whole lock string that also opens every lower car, so it
					// clears their overlays too: a lower car bought later would write a string that
					// relocks the higher one. Example: buying car 2 writes "0,0,0,1".
					PlayerPrefs.SetString("carslock", "0,0,1,1");
					PlayerPrefs.SetInt("whocar", count);
					Debug.Log(PlayerPrefs.GetInt("whocar"));
				}
				else
				{
					
				}
				
			}
			if (count == 2)
			{
				if (diamondScore >= carprices[count])
				{
					diamondScore -= carprices[count];
					PlayerPrefs.SetInt("diamondscore", diamondScore);
					Debug.Log(PlayerPrefs.GetInt("diamondscore"));
					carslock[count].transform.GetChild(0).gameObject.SetActive(false);
					// Car 1's overlay is cleared too because the string written below also opens
					// car 1.
					carslock[1].transform.GetChild(0).gameObject.SetActive(false);
					PlayerPrefs.SetString("carslock", "0,0,0,1");
					PlayerPrefs.SetInt("whocar", count);
					// Keeps splitstring matching the newly saved lock string.
					splitstring = PlayerPrefs.GetString("carslock").Split(","[0]);
				}
				else
				{
					
				}
				
			}
			if (count == 3)
			{
				if (diamondScore >= carprices[count])
				{
					diamondScore -= carprices[count];
					PlayerPrefs.SetInt("diamondscore", diamondScore);
					Debug.Log(PlayerPrefs.GetInt("diamondscore"));
					carslock[count].transform.GetChild(0).gameObject.SetActive(false);
					carslock[1].transform.GetChild(0).gameObject.SetActive(false);
					carslock[2].transform.GetChild(0).gameObject.SetActive(false);
					PlayerPrefs.SetString("carslock", "0,0,0,0");
					PlayerPrefs.SetInt("whocar", count);
					splitstring = PlayerPrefs.GetString("carslock").Split(","[0]);
				}
				else
				{
					
				}
				
			}
			
		}
	}

	public void classicclk(int level)
	{
		// Update reads this key to enable the level button, and Loadgame reads it to pick the
		// scene.
		PlayerPrefs.SetInt("LL", level);
		print(level);
	}

	public void loadselectedlevel()
	{
		Load.SetActive(true);
		// Invoke finds Loadgame by name after 5.5 s of scaled time, so renaming that method stops
		// the load.
		Invoke("Loadgame",5.5f);
	}

	void Loadgame()
	{
		// Values 1 to 4 load the scene with the same build index; any other value loads nothing.
		if (PlayerPrefs.GetInt("LL") == 1)
		{
			Application.LoadLevel(1);
		}
		else if(PlayerPrefs.GetInt("LL") == 2)
		{
			Application.LoadLevel(2);
		}
		else if(PlayerPrefs.GetInt("LL") == 3)
		{
			Application.LoadLevel(3);
		}
		else if(PlayerPrefs.GetInt("LL") == 4)
		{
			Application.LoadLevel(4);
		}
	}

	public void levelbackbtn()
	{
		selectedlevel = 0;
		levelpanel.gameObject.SetActive(false);
		selectionpanel.gameObject.SetActive(true);
	}
}
