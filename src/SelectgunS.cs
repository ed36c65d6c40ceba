/*
 * Runs the three-gun shop and keeps the equipped gun shown on the current car. Three saved values
 * drive it: a count of open guns, the equipped gun index, and the coin balance. Start hides lock
 * overlays (child 0) for the first count guns, sets the equip and equipped buttons, and shows the
 * equipped gun's child on both mounts. The mounts are taken from the car at Levellock's count, and
 * Levellock reassigns them when the car changes. gunselectclik equips gun 0, or buys or equips gun
 * 1 or 2.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectgunS : MonoBehaviour
{
	
	public GameObject[] cars;
	public int GunSlt;
	public GameObject[] gunpoints;
	public GameObject[] guns;
	public int CoinScore;
	public int[] prise;
	public Text gunscore;
	public Button[] equip;
	public Button[] equipped;
	public Text gun1text;
	public Text gun2text;
	public bool gun1unlock;
	public bool gun2unlock;
	public Image[] locks;
	// Use this for initialization
	void Start ()
	{
		if (!PlayerPrefs.HasKey("selectgun"))
		{
			PlayerPrefs.SetInt("selectgun", GunSlt);
		}
		if (!PlayerPrefs.HasKey("gunlock"))
		{
			PlayerPrefs.SetInt("gunlock", 1);
		}
		// The count opens guns from index 0 up: 1 opens only gun 0, and 3 opens all three.
		for (int i = 0; i < PlayerPrefs.GetInt("gunlock"); i++)
		{
			guns[i].transform.GetChild(0).gameObject.SetActive(false);
		}
		// The inspector value becomes the starting coin balance on first run.
		if (!PlayerPrefs.HasKey("coinscore"))
		{
			PlayerPrefs.SetInt("coinscore", CoinScore);
		}
		CoinScore = PlayerPrefs.GetInt("coinscore");

		// A locked gun shows both price labels, while an open gun gets an equip button.
		for (int i = 0; i < 3; i++)
		{
	
			if (guns[i].transform.GetChild(0).transform.gameObject.activeInHierarchy)
			{
				gun1text.gameObject.SetActive(true);
				gun2text.gameObject.SetActive(true);
			}
			if (!guns[i].transform.GetChild(0).transform.gameObject.activeInHierarchy)
			{
				equip[i].gameObject.SetActive(true);
			}

		}
		for (int i = 0; i < 2; i++)
		{
			// Each car's first child holds the two mounts, and each mount has one child per gun,
			// in gun order.
			gunpoints[i] = cars[FindObjectOfType<Levellock>().count].transform.GetChild(0).transform.GetChild(i)
				.transform.gameObject;
		}

		// The saved gun gets the equipped state. Other open guns offer equip, and locked guns keep
		// their buttons as they are.
		for (int i = 0; i < 3; i++)
		{
			int gn = PlayerPrefs.GetInt("selectgun");
			if (i == gn)
			{
				equipped[gn].gameObject.SetActive(true);
				equip[gn].gameObject.SetActive(false);
			}
			else if (!guns[i].transform.GetChild(0).transform.gameObject.activeInHierarchy)
			{
				
				equipped[i].gameObject.SetActive(false); 
				equip[i].gameObject.SetActive(true);
			}
			
		}

		// Shows the equipped gun's child on both mounts and hides the other two.
		for (int i = 0; i < 3; i++)
		{
			int gn = PlayerPrefs.GetInt("selectgun");
			if (i == gn)
			{
				gunpoints[0].transform.GetChild(gn).gameObject.SetActive(true);
				gunpoints[1].transform.GetChild(gn).gameObject.SetActive(true);
			}
			else
			{
				gunpoints[0].transform.GetChild(i).transform.gameObject.SetActive(false);
				gunpoints[1].transform.GetChild(i).transform.gameObject.SetActive(false);

			}
		}
	}

	// Update is called once per frame
	void Update ()
	{
		gunscore.text = CoinScore.ToString();
	}

	public void gunselectclik(int gun)
	{
		for (int i = 0; i < 2; i++)
		{
			// Fetched on each click so the mounts belong to the car shown now.
			gunpoints[i] = cars[FindObjectOfType<Levellock>().count].transform.GetChild(0).transform.GetChild(i)
				.transform.gameObject;
		}

		// Gun 0 is the starter and is equipped without any purchase.
		if (gun < 1)
		{
			Debug.Log("inside");
			
			for (int i = 0; i < 3; i++)
			{
				if (i == gun)
				{
					GunSlt = gun;
					PlayerPrefs.SetInt("selectgun", GunSlt);

					equipped[gun].gameObject.SetActive(true);
					equip[gun].gameObject.SetActive(false);
				}

				else if (!guns[i].transform.GetChild(0).transform.gameObject.activeInHierarchy)
				{
					equipped[i].gameObject.SetActive(false);
					equip[i].gameObject.SetActive(true);
				}
			}
			for (int i = 0; i < 3; i++)
			{
				int gn = PlayerPrefs.GetInt("selectgun");
				Debug.Log(gn);
				if (i == gn)
				{
					gunpoints[0].transform.GetChild(gn).gameObject.SetActive(true);
					gunpoints[1].transform.GetChild(gn).gameObject.SetActive(true);
				}
				else
				{
					gunpoints[0].transform.GetChild(i).transform.gameObject.SetActive(false);
					gunpoints[1].transform.GetChild(i).transform.gameObject.SetActive(false);

				}
			}
		}

		else if (gun == 1)
		{
			// A locked gun 1 takes the buy path, and an open one takes the equip path below.
			if (guns[gun].transform.GetChild(0).transform.gameObject.activeInHierarchy)
			{
				// Example: price 300 and 500 coins leave 200, which is saved at once.
				if (CoinScore >= prise[gun])
				{
					if (guns[gun].transform.GetChild(0).gameObject.activeInHierarchy)
					{
						guns[gun].transform.GetChild(0).gameObject.SetActive(false);
						CoinScore -= prise[gun];
						PlayerPrefs.SetInt("coinscore", CoinScore);
						gun1unlock = true;
						PlayerPrefs.SetInt("gunlock", gun);
						// The saved count ends at 2, so the next Start opens guns 0 and 1.
						PlayerPrefs.SetInt("gunlock", 2);
						gun1text.gameObject.SetActive(false);
						for (int i = 0; i < 3; i++)
						{
							if (i == gun)
							{
								// After buying, only the equip button is shown; equipping takes a
								// second click.
								equip[gun].gameObject.SetActive(true);
							}
							else
							{

							}
						}
					}
				}
			}
			else if (gun == 1 && !guns[gun].transform.GetChild(0).transform.gameObject.activeInHierarchy)
			{
				for (int i = 0; i < 3; i++)
				{
					if (i == gun)
					{
						GunSlt = gun;
						PlayerPrefs.SetInt("selectgun", GunSlt);
						equipped[gun].gameObject.SetActive(true);
						equip[gun].gameObject.SetActive(false);
					}
					else if (!guns[i].transform.GetChild(0).transform.gameObject.activeInHierarchy)
					{
						equipped[i].gameObject.SetActive(false);
						equip[i].gameObject.SetActive(true);
					}
				}
				for (int i = 0; i < 3; i++)
				{
					int gn = PlayerPrefs.GetInt("selectgun");
					if (i == gn)
					{
						gunpoints[0].transform.GetChild(gn).gameObject.SetActive(true);
						gunpoints[1].transform.GetChild(gn).gameObject.SetActive(true);
					}
					else
					{
						gunpoints[0].transform.GetChild(i).transform.gameObject.SetActive(false);
						gunpoints[1].transform.GetChild(i).transform.gameObject.SetActive(false);
					}
				}
			}
		}
		// Same buy-or-equip split as gun 1.
		if (gun == 2)
		{
			if (guns[gun].transform.GetChild(0).transform.gameObject.activeInHierarchy)
			{
				if (CoinScore >= prise[gun])
				{
					if (guns[gun].transform.GetChild(0).gameObject.activeInHierarchy)
					{
						guns[gun].transform.GetChild(0).gameObject.SetActive(false);
						CoinScore -= prise[gun];
						PlayerPrefs.SetInt("coinscore", CoinScore);
						gun2unlock = true;
						// Unlocking gun 2 sets the count to 3, which also opens gun 1, so its overlay
						// goes now: buying it later would lower the count to 2 and relock gun 2.
						PlayerPrefs.SetInt("gunlock", 3);
						guns[1].transform.GetChild(0).gameObject.SetActive(false);
						gun1text.gameObject.SetActive(false);
						gun2text.gameObject.SetActive(false);
						for (int i = 0; i < 3; i++)
						{
							if (i == gun)
							{
								equip[gun].gameObject.SetActive(true);
							}
							else
							{

							}
						}
					}
				}
			}
			else if (gun == 2 && !guns[gun].transform.GetChild(0).transform.gameObject.activeInHierarchy)
			{
				// Marks gun 2 equipped and offers equip on every other open gun.
				for (int i = 0; i < 3; i++)
				{
					if (i == gun)
					{
						GunSlt = gun;
						PlayerPrefs.SetInt("selectgun", GunSlt);
						PlayerPrefs.SetInt("gunlock", gun+1);
						equipped[gun].gameObject.SetActive(true);
						equip[gun].gameObject.SetActive(false);
					}
					else if (!guns[i].transform.GetChild(0).transform.gameObject.activeInHierarchy)
					{
						equipped[i].gameObject.SetActive(false);
						equip[i].gameObject.SetActive(true);
					}
				}
				for (int i = 0; i < 3; i++)
				{
					int gn = PlayerPrefs.GetInt("selectgun");
					if (i == gn)
					{
						gunpoints[0].transform.GetChild(gn).gameObject.SetActive(true);
						gunpoints[1].transform.GetChild(gn).gameObject.SetActive(true);
					}
					else
					{
						gunpoints[0].transform.GetChild(i).transform.gameObject.SetActive(false);
						gunpoints[1].transform.GetChild(i).transform.gameObject.SetActive(false);
					}
				}
			}
		}
	}
}
