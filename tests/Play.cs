using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the game afresh, as a new player would: nothing saved, time running, one scene loaded by
// the example's own scenes and commands.
public abstract class Play
{
	protected Play(int scene)
	{
		PlayerPrefs.saved.Clear();
		Time.timeScale = 1f;
		Scenes.Register();
		Run("load " + scene);
	}

	protected static void Run(params string[] lines)
	{
		foreach (string line in lines)
		{
			Commands.Run(line);
		}
	}

	// What the commands print, the engine's and the ad stand-ins' logs among it.
	protected static string Log(params string[] lines) => Log(() => Run(lines));

	protected static string Log(Action play)
	{
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		try
		{
			play();
		}
		finally
		{
			Console.SetOut(console);
		}
		return log.ToString();
	}

	protected static T Find<T>() where T : Component => UnityEngine.Object.FindObjectOfType<T>();

	protected static GameObject[] Named(string name) => Engine.objects.Where(o => o.name == name).ToArray();
}
