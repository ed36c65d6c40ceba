/*
 * Tests scene 1's gameplay by feeding text commands through Play's helpers and then checking
 * objects by name, component fields and captured console output. Time passes only through "wait"
 * commands, and hits are made either by commands or directly with Engine.Collide. The scene is
 * loaded fresh for each test.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class LevelTests : Play
{
	/// <summary>
	/// xUnit builds a new instance for each test, so every test starts with scene 1 newly loaded.
	/// </summary>
	public LevelTests() : base(1)
	{
	}

	/// <summary>
	/// This is looked up on each access, so it reflects the current scene even after a "load".
	/// </summary>
	static damageplayer Player => Find<damageplayer>();

	[Fact]
	public void TheSpawnerDropsAHealthPickupEvery40sAndARocketEvery50s()
	{
		Rocketgenrate spawner = Find<Rocketgenrate>();
		// 39.8 and then 0.4 more brackets the 40 s mark: there is nothing before it and one pickup
		// at 40.2 s. Ten more seconds reaches 50.2 s for the rocket.
		Run("wait 39.8");
		Assert.Empty(Named("healthpickup(Clone)"));
		Run("wait 0.4");
		Assert.Contains(Named("healthpickup(Clone)").Single().transform.position, spawner.healthpoint.Select(p => p.position));
		Assert.Empty(Named("rocket(Clone)"));
		Run("wait 10");
		Assert.Contains(Named("rocket(Clone)").Single().transform.position, spawner.rocketpoint.Select(p => p.position));
	}

	[Fact]
	public void ABulletHurtsThePlayerAndIsRemovedWhereverItLands()
	{
		Run("bullet");
		// One bullet takes 100 to 90, so the bar shows 90/100 = 0.9, compared to three decimals.
		Assert.Equal(90, Player.health);
		Assert.Equal(0.9f, Player.healthbar.fillAmount, 3);
		// A bullet that lands on the ground leaves health at 90 and is still removed.
		Run("bullet ground");
		Assert.Equal(90, Player.health);
		Assert.Empty(Named("bullet(Clone)"));
	}

	[Fact]
	public void ARocketActsOnlyOnWhatItHitsFirst()
	{
		// One rocket costs 25 health: 100 becomes 75.
		Run("rocket player");
		Assert.Equal(75, Player.health);
		Assert.Single(Named("explosion(Clone)"));

		Run("rocket ground");
		Transform ground = GameObject.FindWithTag("ground").transform;
		// The order matters here: explosion first, then dust.
		Assert.Equal(new[] { "explosion(Clone)", "dust(Clone)" }, Enumerable.Range(0, ground.childCount).Select(i => ground.GetChild(i).gameObject.name));

		Run("rocket enemy");
		Assert.Empty(Named("rocket(Clone)"));
		Assert.Equal(2, Named("explosion(Clone)").Length);

		// The ground may hear of the hit before the rocket has made its effects.
		GameObject late = Object.Instantiate(Scenes.rocket, Vector3.up, Quaternion.identity);
		// The test passes as long as nothing logged mentions an exception.
		Assert.DoesNotContain("Exception", Log(() => Engine.Collide(ground.gameObject, late, Vector3.up)));

		// Three hits leave 25, so each hit costs 25. The fourth hit removes the helicopter.
		Run("rocket heli", "rocket heli", "rocket heli");
		Assert.Equal(25, Find<heli>().health);
		Run("rocket heli");
		Assert.Null(Find<heli>());

		// A single rocket touches the enemy first and the player second. Health stays at 75, so
		// only the first contact counts.
		GameObject rocket = Object.Instantiate(Scenes.rocket, Vector3.up, Quaternion.identity);
		Engine.Collide(rocket, GameObject.FindWithTag("enemey"), Vector3.up);
		Engine.Collide(rocket, GameObject.FindWithTag("player"), Vector3.up);
		Assert.Equal(75, Player.health);
	}

	[Fact]
	public void DeathPausesTheGameAndPromptsOnce()
	{
		// Three rockets leave 25 health. The logged fourth rocket reaches 0, and the bullet after
		// it must not show the ad again.
		Run("rocket player", "rocket player", "rocket player");
		Assert.False(Player.videoPanel.activeSelf);
		string log = Log("rocket player", "bullet");
		Assert.True(Player.videoPanel.activeSelf);
		Assert.Equal(0f, Player.healthbar.fillAmount);
		Assert.Equal(0f, Time.timeScale);
		Assert.Single(Regex.Matches(log, "interstitial ad shown"));
	}

	[Fact]
	public void TheRewardedAdRevivesOnlyADeadPlayer()
	{
		// Reviving a living player at 90 leaves its health unchanged.
		Run("bullet", "revive");
		Assert.Equal(90, Player.health);

		// Reloading restores full health, and then four rockets kill the player.
		Run("load 1", "rocket player", "rocket player", "rocket player", "rocket player", "novideo");
		Assert.True(Player.videofound.activeSelf);
		Assert.Contains("rewarded ad shown", Log("revive"));
		Assert.Equal(100, Player.health);
		Assert.Equal(1f, Player.healthbar.fillAmount);
		Assert.False(Player.videoPanel.activeSelf);
		Assert.False(Player.videofound.activeSelf);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void FailingTheLevelStopsItAndWrecksTheCar()
	{
		damageplayer player = Player;
		GameObject car = player.gameObject;
		Run("fail");
		Assert.False(car.GetComponent<CARCONTROLL>().enabled);
		Assert.False(car.GetComponent<rocketfire>().enabled);
		Assert.All(new Behaviour[] { Find<heli>(), Find<Gun>(), Find<smthfollow>(), Find<RoadMOvment>(), Find<Rocketgenrate>() },
			behaviour => Assert.False(behaviour.enabled));
		Assert.False(player.bgmusic.gameObject.activeSelf);
		Assert.Empty(GameObject.FindGameObjectsWithTag("enemey"));
		// The wreck is thrown upward at between 6 and 11 units per second.
		Assert.InRange(car.GetComponent<Rigidbody>().velocity.y, 6f, 11f);
		Assert.Equal(2, Enumerable.Range(0, car.transform.childCount).Count(i => car.transform.GetChild(i).gameObject.name == "explosion(Clone)"));
		Assert.True(Find<Gamemanager>().levelfailedpanel.activeSelf);
		Run("wait 3");
		// A destroyed Unity object compares as false, so the car is gone after 3 s.
		Assert.False(car);
	}

	[Fact]
	public void HittingAnEnemyGivesTheRoadItsSpeedBackASecondLater()
	{
		RoadMOvment road = Find<RoadMOvment>();
		// The speed is lowered first so that the return to 80 can be seen. It is still 40 at 0.9 s
		// and 80 at 1.1 s.
		road.maxspeed = 40;
		Run("enemy");
		Assert.True(Player.takar);
		Run("wait 0.9");
		Assert.Equal(40, road.maxspeed);
		Run("wait 0.2");
		Assert.Equal(80, road.maxspeed);
		Assert.False(Player.takar);
	}

	[Fact]
	public void ASideFlagMakesASparkAtItsPointEachFrame()
	{
		// After 0.06 s there are five sparks, all at the first particle point. Switching off stops
		// any new ones.
		Run("spark right on", "wait 0.06");
		Assert.Equal(5, Named("spark(Clone)").Length);
		Assert.All(Named("spark(Clone)"), spark => Assert.Equal(Player.particlepoint[0].transform.position, spark.transform.position));
		Run("spark right off", "wait 0.1");
		Assert.Equal(5, Named("spark(Clone)").Length);
	}
}
