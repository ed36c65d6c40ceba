// Stand-in for the ad plug-ins (a rewarded ad and an interstitial), which are not on this machine: there is no
// ad network; each call only logs the ad it would show.
using UnityEngine;

public class AdsManager
{
	public static AdsManager instance = new AdsManager();

	public void showRewarededAD()
	{
		Debug.Log("rewarded ad shown");
	}
}

public class GoogleMobileAdsDemoScript
{
	public void ShowIntersitial()
	{
		Debug.Log("interstitial ad shown");
	}
}
