// The host's scenes: each builds in code the objects that the engine would load from the scene file, laid out
// and filled in as the game's scripts read them, and is registered with the engine by its build index.
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Every builder here runs inside Engine.Load after the old scene has been ended. Each Make call
/// adds its object to Engine.objects at once, in call order, which is also the order FindWithTag
/// and FindObjectOfType search.
/// </summary>
public static class Scenes
{
	// Prefabs of the level scene, which the host fires at the player's car.
	public static GameObject bullet;
	public static GameObject rocket;

	/// <summary>
	/// Build index 0 is the garage, 1 to 4 all use the same level builder, and 5 is the loading
	/// screen. Loading any other index throws KeyNotFoundException when Engine.Load looks it up.
	/// </summary>
	public static void Register()
	{
		Engine.scenes[0] = Garage;
		for (int i = 1; i <= 4; i++)
		{
			Engine.scenes[i] = Level;
		}
		Engine.scenes[5] = Loading;
	}

	/// <summary>
	/// The tag is set before SetActive, and the object is already in the scene list, so an object
	/// made inactive here is skipped by every tag and type search until it is switched on.
	/// </summary>
	static GameObject Make(string name, Transform parent = null, bool active = true, string tag = "Untagged")
	{
		GameObject obj = new GameObject(name, parent) { tag = tag };
		obj.SetActive(active);
		return obj;
	}

	static T Add<T>(string name, Transform parent = null, bool active = true) where T : Component, new()
	{
		return Make(name, parent, active).AddComponent<T>();
	}

	// A prefab is an object kept outside the scene, to be cloned into it.
	static GameObject Prefab(string name, string tag = "Untagged")
	{
		// Removing the object from Engine.objects keeps Frame from starting or updating it and
		// hides it from every search. It also means a scene load never ends it, so each level
		// build makes fresh prefabs and reassigns the static fields.
		GameObject obj = Make(name, tag: tag);
		Engine.objects.Remove(obj);
		return obj;
	}

	static void Garage()
	{
		// The tests read this layout by child index. Child 0 of a car is mounts, child 0 of a car
		// lock or gun entry is its lock, and a mount's children are gun models 0 to 2. Reordering
		// these Make calls breaks those checks.
		GameObject[] cars = new GameObject[4];
		GameObject[] carlocks = new GameObject[4];
		GameObject[] specs = new GameObject[4];
		for (int c = 0; c < 4; c++)
		{
			// Only car 0, its lock holder and its specs start shown. Cars 1 to 3 and their panels
			// are hidden until the garage script switches them.
			cars[c] = Make("car" + c, active: c == 0);
			Transform mounts = Make("mounts", cars[c].transform).transform;
			for (int m = 0; m < 2; m++)
			{
				Transform mount = Make("mount" + m, mounts).transform;
				for (int g = 0; g < 3; g++)
				{
					Make("gunmodel" + g, mount, g == 0);
				}
			}
			carlocks[c] = Make("carlock" + c, active: c == 0);
			Make("lock", carlocks[c].transform);
			specs[c] = Make("specs" + c, active: c == 0);
		}

		Levellock garage = Make("garage").AddComponent<Levellock>();
		garage.cars = cars;
		garage.carslock = carlocks;
		garage.carsspecix = specs;
		garage.diamondScore = 500;
		// With 500 diamonds, car 1 at 100 leaves 400 and car 2 at 200 leaves 300. Those are the
		// balances the garage tests expect.
		garage.carprices = new[] { 0, 100, 200, 300 };
		garage.selectionpanel = Make("selectionpanel");
		garage.levelpanel = Make("levelpanel", active: false);
		garage.Load = Make("loadingpanel", active: false);
		garage.carscore = Add<Text>("diamonds", garage.selectionpanel.transform);
		garage.locktext = Add<Text>("locktext", garage.selectionpanel.transform);
		garage.nextlevelbtn = Add<Button>("nextlevel", garage.selectionpanel.transform);
		// A click runs this method only while the button is enabled and shown, as Button.Click
		// checks.
		garage.nextlevelbtn.onClick = garage.levelbtnclik;
		garage.levelnext = Add<Button>("levelstart", garage.levelpanel.transform);
		garage.levelnext.onClick = garage.loadselectedlevel;

		SelectgunS guns = Make("gunpicker").AddComponent<SelectgunS>();
		guns.cars = cars;
		// Two empty slots, one per mount under a car. They are not filled here.
		guns.gunpoints = new GameObject[2];
		guns.guns = new GameObject[3];
		guns.equip = new Button[3];
		guns.equipped = new Button[3];
		for (int g = 0; g < 3; g++)
		{
			guns.guns[g] = Make("gun" + g, guns.transform);
			Make("lock", guns.guns[g].transform);
			// The equip and equipped buttons start hidden, as do the price texts for guns 1 and 2,
			// whose text matches their prices of 100 and 250.
			guns.equip[g] = Add<Button>("equip", guns.guns[g].transform, false);
			guns.equipped[g] = Add<Button>("equipped", guns.guns[g].transform, false);
		}
		guns.CoinScore = 300;
		guns.prise = new[] { 0, 100, 250 };
		guns.gunscore = Add<Text>("coins", guns.transform);
		guns.gun1text = Add<Text>("gun1price", guns.guns[1].transform, false);
		guns.gun1text.text = "100";
		guns.gun2text = Add<Text>("gun2price", guns.guns[2].transform, false);
		guns.gun2text.text = "250";

		Levels balances = Make("balances").AddComponent<Levels>();
		balances.cointext = Add<Text>("coins", balances.transform);
		balances.diamondtext = Add<Text>("diamonds", balances.transform);
	}

	static void Level()
	{
		// Level builds its prefabs anew each time one of scenes 1 to 4 loads, and the rocket and
		// bullet share them.
		GameObject explosion = Prefab("explosion");
		GameObject dust = Prefab("dust");
		GameObject spark = Prefab("spark");
		GameObject health = Prefab("healthpickup");
		rocket = Prefab("rocket", "RocketHeli");
		destroyrocketheli rocketscript = rocket.AddComponent<destroyrocketheli>();
		rocketscript.explosion = explosion;
		rocketscript.dustparticle = dust;
		rocketscript.rocketdamage = 25;
		bullet = Prefab("bullet");
		bullet.AddComponent<bulletdestroy>().damgerate = 10;

		// The car's tag is the lowercase player that Commands searches for, and the ground and
		// heli tags are likewise the words the rocket command accepts.
		GameObject car = Make("car", tag: "player");
		car.AddComponent<Rigidbody>();
		damageplayer player = car.AddComponent<damageplayer>();
		car.AddComponent<CARCONTROLL>();
		car.AddComponent<rocketfire>();
		player.explosion = explosion;
		player.sparkparticle = spark;
		player.healthbar = Add<Image>("healthbar");
		player.bgmusic = Add<AudioSource>("music");
		player.videoPanel = Make("videopanel", active: false);
		player.videofound = Make("videonotfound", active: false);
		// Index 0 is the right point, one unit along +x, and index 1 the left, one unit along -x,
		// both relative to the car.
		player.particlepoint = new[] { Make("rightpoint", car.transform), Make("leftpoint", car.transform) };
		player.particlepoint[0].transform.localPosition = new Vector3(1f, 0f, 0f);
		player.particlepoint[1].transform.localPosition = new Vector3(-1f, 0f, 0f);

		Add<Gun>("gun");
		Add<smthfollow>("camera");
		Add<RoadMOvment>("road").maxspeed = 80;
		Rocketgenrate spawner = Add<Rocketgenrate>("spawner");
		spawner.rocketgenrate = rocket;
		spawner.healthgenrate = health;
		spawner.rocketpoint = new Transform[2];
		spawner.healthpoint = new Transform[2];
		for (int i = 0; i < 2; i++)
		{
			spawner.rocketpoint[i] = Make("rocketpoint" + i, spawner.transform).transform;
			// For i = 0 and 1 the rocket points sit at x = -5 and 5, 10 up and 30 ahead. The
			// health points sit at x = -3 and 3, 40 ahead.
			spawner.rocketpoint[i].localPosition = new Vector3(i * 10f - 5f, 10f, 30f);
			spawner.healthpoint[i] = Make("healthpoint" + i, spawner.transform).transform;
			spawner.healthpoint[i].localPosition = new Vector3(i * 6f - 3f, 0f, 40f);
		}
		Make("heli", tag: "heli").AddComponent<heli>();
		// Both enemies share a tag, so a single FindWithTag gets enemy0 first, as it was made
		// first.
		Make("enemy0", tag: "enemey");
		Make("enemy1", tag: "enemey");
		Make("ground", tag: "ground").AddComponent<checkparticle>();
		Add<Gamemanager>("gamemanager").levelfailedpanel = Make("levelfailed", active: false);
		Add<SoundManager>("soundmanager");
	}

	static void Loading()
	{
		LoadingScreen screen = Add<LoadingScreen>("loadingscreen");
		screen.img1 = Add<Image>("bar1", screen.transform);
		// Both bars start at y = 363. The loading test expects them below that, and level with
		// each other, a few frames after this scene loads.
		screen.img1.rectTransform.localPosition = new Vector3(-200f, 363f, 0f);
		screen.img2 = Add<Image>("bar2", screen.transform);
		screen.img2.rectTransform.localPosition = new Vector3(200f, 363f, 0f);
		screen.Ctext = Add<Text>("coins", screen.transform);
		screen.Dtext = Add<Text>("diamonds", screen.transform);
	}
}
