// The host's input: turns one typed command into the click, collision or passing time that the engine would
// deliver, then runs one frame of 1/50 s; `show` prints what the scene shows.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each typed line becomes at most one engine call, and every line then costs one frame, so any
/// count of elapsed time must add that frame to what wait runs.
/// </summary>
public static class Commands
{
	/// <summary>
	/// One frame is 0.02 s. wait divides by it, so wait 0.1 runs 5 frames and wait 5.3 runs 265.
	/// </summary>
	public const float frame = 1f / 50f;

	const string usage = "commands: load N | wait S | show\n"
		+ "  garage: next | back | buycar | gun N | levels | level N | levelback | play\n"
		+ "  loading: loading N | start\n"
		+ "  level: bullet [ground] | rocket player|ground|heli|enemy | enemy | spark left|right on|off\n"
		+ "         revive | novideo | fail | interstitial";

	/// <summary>
	/// The command runs first, and then one frame always follows, even when the command was unknown
	/// or failed. LoadLevel only records the index, and that frame is where the scene is swapped,
	/// so the next typed line already sees the new scene.
	/// </summary>
	public static void Run(string line)
	{
		// RemoveEmptyEntries lets several spaces separate words. A blank line gives no words, so
		// Do matches nothing and usage is printed.
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		try
		{
			if (!Do(words))
			{
				Console.WriteLine(usage);
			}
		}
		catch (NullReferenceException)
		{
			// Find gives null when no active object carries the behaviour, and FindWithTag gives
			// null when no active object has the tag. So a command meant for another scene ends
			// here and does not stop the host.
			Console.WriteLine("scene " + Engine.scene + " has nothing for that now: " + line);
		}
		Engine.Frame(frame);
	}

	static T Find<T>() where T : Component
	{
		return UnityEngine.Object.FindObjectOfType<T>();
	}

	/// <summary>
	/// The prefab is cloned onto the first active object with the tag, and the clone is the moving
	/// side, so its own OnCollisionEnter runs before the target's.
	/// </summary>
	static void Fire(GameObject prefab, string tag)
	{
		GameObject target = GameObject.FindWithTag(tag);
		GameObject shot = UnityEngine.Object.Instantiate(prefab, target.transform.position, Quaternion.identity);
		Engine.Collide(shot, target, target.transform.position);
	}

	static bool Do(string[] words)
	{
		// The second word, or null. It is parsed with the invariant culture so that 5.3 reads the
		// dot as a decimal point on any machine. Cases guarded by number fall through to default
		// when it fails, so load x prints usage.
		string word = words.ElementAtOrDefault(1);
		bool number = float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out float n);
		switch (words.FirstOrDefault())
		{
			case "load" when number: Application.LoadLevel((int)n); return true;
			case "wait" when number:
				// Frames are counted by rounding, so a quotient that lands just under a whole
				// number, as 0.3 / 0.02 may, still gives 15 frames.
				for (int i = 0; i < Math.Round(n / frame); i++)
				{
					Engine.Frame(frame);
				}
				return true;
			case "show": Show(); return true;
			case "next": Find<Levellock>().nextclick(); return true;
			case "back": Find<Levellock>().backbuttonclick(); return true;
			case "buycar": Find<Levellock>().vechicleclick(); return true;
			case "gun" when number: Find<SelectgunS>().gunselectclik((int)n); return true;
			case "levels": Find<Levellock>().nextlevelbtn.Click(); return true;
			case "level" when number: Find<Levellock>().classicclk((int)n); return true;
			case "levelback": Find<Levellock>().levelbackbtn(); return true;
			case "play": Find<Levellock>().levelnext.Click(); return true;
			case "loading" when number:
				// The static field outlives the scene swap, so it is set before scene 5, the
				// loading screen, is built in the next frame.
				MainM.loadscenenum = (int)n;
				Application.LoadLevel(5);
				return true;
			case "start": Find<LoadingScreen>().startBtn(); return true;
			// With no second word the bullet hits the car, which is tagged player. With ground it
			// hits the ground.
			case "bullet" when word == null || word == "ground": Fire(Scenes.bullet, word ?? "player"); return true;
			case "rocket" when word is "player" or "ground" or "heli": Fire(Scenes.rocket, word); return true;
			// Scenes.Level tags the enemies enemey, so that spelling is what FindWithTag is given.
			case "rocket" when word == "enemy": Fire(Scenes.rocket, "enemey"); return true;
			case "enemy":
				// The car is the moving side. The other side is the first active enemey object,
				// which is enemy0 while it exists.
				GameObject car = GameObject.FindWithTag("player");
				Engine.Collide(car, GameObject.FindWithTag("enemey"), car.transform.position);
				return true;
			// is binds tighter than &&, so this case needs exactly three words with on or off
			// last. A second word other than left or right returns false below and prints usage.
			case "spark" when words.Length == 3 && words[2] is "on" or "off":
				if (word == "right")
				{
					Find<damageplayer>().rightcollison = words[2] == "on";
					return true;
				}
				if (word == "left")
				{
					Find<damageplayer>().leftcollision = words[2] == "on";
					return true;
				}
				return false;
			case "revive": Find<damageplayer>().ShowRewardedUnityADS(); return true;
			case "novideo": Find<damageplayer>().notFound(); return true;
			case "fail": Find<damageplayer>().failedLevelNow(); return true;
			case "interstitial": Find<damageplayer>().showInterstitialAd(); return true;
			default: return false;
		}
	}

	static void Show()
	{
		Console.WriteLine("scene " + Engine.scene + ", timeScale " + Time.timeScale);
		Console.WriteLine("prefs: " + string.Join(", ", PlayerPrefs.saved.Select(p => p.Key + "=" + p.Value)));
		// Only root objects start a tree here; each child is printed under its parent by the
		// recursive Show.
		foreach (GameObject obj in Engine.objects.Where(o => o.transform.parent == null).ToList())
		{
			Show(obj, "");
		}
	}

	static void Show(GameObject obj, string indent)
	{
		string line = indent + obj.name + (obj.activeSelf ? " [on]" : " [off]") + (obj.tag == "Untagged" ? "" : " #" + obj.tag);
		foreach (Component component in obj.GetComponents<Component>())
		{
			// Behaviours in no namespace are the game's own scripts. Engine and UI types either
			// match an earlier arm or add nothing.
			line += component switch
			{
				Text text => " text \"" + text.text + "\"",
				Button button => " button " + (button.enabled ? "on" : "off"),
				Image image => " fill " + image.fillAmount + " at " + image.rectTransform.localPosition,
				Rigidbody body => " velocity " + body.velocity,
				MonoBehaviour behaviour when behaviour.GetType().Namespace == null => " " + Fields(behaviour),
				_ => ""
			};
		}
		Console.WriteLine(line);
		for (int i = 0; i < obj.transform.childCount; i++)
		{
			Show(obj.transform.GetChild(i).gameObject, indent + "  ");
		}
	}

	// The public number and bool fields of one of the game's own behaviours.
	static string Fields(MonoBehaviour behaviour)
	{
		// DeclaredOnly leaves out inherited fields such as enabled, whose state the (off) mark
		// reports instead. Static fields are included, so a shared value shows on every instance.
		var fields = behaviour.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly)
			.Where(f => f.FieldType == typeof(int) || f.FieldType == typeof(float) || f.FieldType == typeof(bool))
			.Select(f => f.Name + "=" + f.GetValue(behaviour));
		return behaviour.GetType().Name + (behaviour.enabled ? "" : " (off)") + " {" + string.Join(" ", fields) + "}";
	}
}
