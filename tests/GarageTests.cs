/*
 * Tests the garage scene, build index 0, by typing the same commands as the host: browsing cars,
 * buying cars with diamonds, buying and equipping guns with coins, picking a level and the loading
 * screen. Results are read back from the objects Scenes.Garage builds, by child index, and from
 * PlayerPrefs.saved. Several tests clear or seed the prefs and then type load 0, so the rebuilt
 * garage shows what survives a reload. Each typed command also advances one 1/50 s frame, which
 * the timing checks count.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GarageTests : Play
{
	public GarageTests() : base(0)
	{
	}

	static Levellock Garage => Find<Levellock>();

	/// <summary>
	/// Child 0 of a car lock or gun entry is its lock object, so an active lock means not yet
	/// bought.
	/// </summary>
	static bool Locked(GameObject item) => item.transform.GetChild(0).gameObject.activeSelf;

	/// <summary>
	/// The active flags of the three gun models under one mount, in model order.
	/// </summary>
	static bool[] Models(GameObject mount) => Enumerable.Range(0, 3).Select(i => mount.transform.GetChild(i).gameObject.activeSelf).ToArray();

	[Fact]
	public void BrowsingShowsOneCarAndKeepsALockedCarOutOfTheLevels()
	{
		// Four next presses with four cars stop at car 3 and do not wrap to car 0.
		Run("next", "next", "next", "next");
		Assert.Equal(3, Garage.count);
		Assert.Equal(3, PlayerPrefs.GetInt("selectcar"));
		Assert.Equal(new[] { false, false, false, true }, Garage.cars.Select(c => c.activeSelf));
		Assert.Equal(new[] { false, false, false, true }, Garage.carslock.Select(c => c.activeSelf));
		Assert.Equal(new[] { false, false, false, true }, Garage.carsspecix.Select(c => c.activeSelf));
		Assert.Same(Garage.cars[3].transform.GetChild(0).GetChild(1).gameObject, Find<SelectgunS>().gunpoints[1]);
		// Car 3 is locked, so its level button is disabled, and the levels click that follows is
		// ignored.
		Assert.False(Garage.nextlevelbtn.enabled);
		Run("levels");
		Assert.False(Garage.levelpanel.activeSelf);

		Run("back", "back", "back", "back");
		Assert.Equal(0, Garage.count);
		Assert.True(Garage.cars[0].activeSelf);
		Assert.True(Garage.nextlevelbtn.enabled);
	}

	[Fact]
	public void ABoughtCarCostsDiamondsAndStaysBought()
	{
		// Car 1 costs 100 of the 500 diamonds, leaving 400. In the saved flags 0 means open, so
		// only cars 2 and 3 stay locked.
		Run("next", "buycar");
		Assert.Equal(400, Garage.diamondScore);
		Assert.False(Locked(Garage.carslock[1]));
		Assert.Equal("0,0,1,1", PlayerPrefs.GetString("carslock"));
		Assert.Equal(400, PlayerPrefs.GetInt("diamondscore"));
		Assert.Equal(1, PlayerPrefs.GetInt("whocar"));

		Run("load 0", "next");
		Assert.False(Locked(Garage.carslock[1]));
		Assert.Equal("400", Garage.carscore.text);
		Assert.True(Garage.nextlevelbtn.enabled);

		// A higher car opens the lower ones: none is sold again, and no later sale relocks it.
		PlayerPrefs.saved.Clear();
		// The two next presses reach car 2, whose purchase takes 200 and leaves 300. Back moves to
		// car 1, already open, so its buycar costs nothing and the balance stays 300.
		Run("load 0", "next", "next", "buycar", "back", "buycar", "load 0");
		Assert.Equal(300, Garage.diamondScore);
		Assert.Equal("0,0,0,1", PlayerPrefs.GetString("carslock"));
		Assert.False(Locked(Garage.carslock[2]));
	}

	[Fact]
	public void TooFewDiamondsBuyNothing()
	{
		// 150 diamonds are fewer than car 2's price of 200.
		PlayerPrefs.SetInt("diamondscore", 150);
		Run("load 0", "next", "next", "buycar");
		Assert.Equal(150, Garage.diamondScore);
		Assert.True(Locked(Garage.carslock[2]));
		Assert.Equal("0,1,1,1", PlayerPrefs.GetString("carslock"));
	}

	[Fact]
	public void APickedLevelLoadsBehindTheLoadingPanel()
	{
		Run("levels", "levelback");
		Assert.True(Garage.selectionpanel.activeSelf);
		Assert.False(Garage.levelpanel.activeSelf);

		Run("levels", "play");
		Assert.True(Garage.levelpanel.activeSelf);
		Assert.False(Garage.Load.activeSelf);
		Run("level 3", "play");
		Assert.Equal(3, PlayerPrefs.GetInt("LL"));
		Assert.True(Garage.Load.activeSelf);
		// Each wait adds its own frame. So after play, 266 frames or 5.32 s still show the garage,
		// and 16 more frames, reaching 5.64 s, show level 3.
		Run("wait 5.3");
		Assert.Equal(0, Engine.scene);
		Run("wait 0.3");
		Assert.Equal(3, Engine.scene);
	}

	[Fact]
	public void GunsAreBoughtWithCoinsEquippedOnTheCarOnShowAndRestored()
	{
		SelectgunS picker = Find<SelectgunS>();
		// Gun 1 costs 100 of the 300 coins. Buying shows its equip button but does not equip it,
		// so the saved gun stays 0.
		Run("gun 1");
		Assert.Equal(200, picker.CoinScore);
		Assert.Equal(200, PlayerPrefs.GetInt("coinscore"));
		Assert.False(Locked(picker.guns[1]));
		Assert.True(picker.equip[1].gameObject.activeSelf);
		Assert.Equal(0, PlayerPrefs.GetInt("selectgun"));

		// Gun 2 costs 250, more than the 200 coins left, so nothing changes.
		Run("gun 2");
		Assert.Equal(200, picker.CoinScore);
		Assert.True(Locked(picker.guns[2]));

		// With car 1 shown, the owned gun 1 is equipped, which switches model 1 on at both of that
		// car's mounts.
		Run("next", "gun 1");
		Assert.Equal(1, PlayerPrefs.GetInt("selectgun"));
		Assert.True(picker.equipped[1].gameObject.activeSelf);
		Assert.False(picker.equipped[0].gameObject.activeSelf);
		Transform mounts = Garage.cars[1].transform.GetChild(0);
		Assert.Equal(new[] { false, true, false }, Models(mounts.GetChild(0).gameObject));
		Assert.Equal(new[] { false, true, false }, Models(mounts.GetChild(1).gameObject));

		Run("load 0");
		picker = Find<SelectgunS>();
		Assert.False(Locked(picker.guns[1]));
		Assert.True(picker.equipped[1].gameObject.activeSelf);
		Assert.All(picker.gunpoints, mount => Assert.Equal(new[] { false, true, false }, Models(mount)));

		// Gun 2 opens gun 1 too: it is not sold again, and gun 2 stays open.
		PlayerPrefs.saved.Clear();
		PlayerPrefs.SetInt("coinscore", 400);
		// Gun 2 takes 250 of the 400 coins, and the open gun 1 is not charged, so 150 remain after
		// the reload.
		Run("load 0", "gun 2", "gun 1", "load 0");
		Assert.Equal(150, Find<SelectgunS>().CoinScore);
		Assert.False(Locked(Find<SelectgunS>().guns[2]));
	}

	[Fact]
	public void TheBalancesShowWhatIsSaved()
	{
		PlayerPrefs.SetInt("coinscore", 7);
		PlayerPrefs.SetInt("diamondscore", 9);
		Run("load 0");
		Assert.Equal("7", Find<Levels>().cointext.text);
		Assert.Equal("9", Find<Levels>().diamondtext.text);
	}

	[Fact]
	public void TheLoadingScreenMovesItsBarsWithTheLoadThenSwitches()
	{
		PlayerPrefs.SetInt("coinscore", 7);
		// Loading 2 plus the wait comes to 7 frames in all. The bars must by then have moved
		// strictly between the ends and stay level with each other.
		Run("loading 2", "wait 0.1");
		LoadingScreen screen = Find<LoadingScreen>();
		Assert.Equal("7", screen.Ctext.text);
		float bar = screen.img1.rectTransform.localPosition.y;
		Assert.InRange(bar, 1f, 362f);
		Assert.Equal(bar, screen.img2.rectTransform.localPosition.y);
		Run("wait 0.2");
		Assert.Equal(2, Engine.scene);

		// After start is pressed, scene 3 is loaded within the two frames that follow it.
		Run("loading 3", "wait 0.02", "start", "wait 0.02");
		Assert.Equal(3, Engine.scene);
	}
}
