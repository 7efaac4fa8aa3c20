// Test host: a fresh engine per test, the boot scene from the start (example/), a save folder of
// its own, and small helpers to step, find and press as the host does.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Host : IDisposable
{
	protected readonly string folder;

	protected Host()
	{
		Engine.Reset();
		folder = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(Path.Combine(folder, "Data"));
		Directory.CreateDirectory(Path.Combine(folder, "Persistent", "Data"));
		Restart();
	}

	/// <summary>The game started again: a fresh engine and statics, the same platform and save folder.</summary>
	protected void Restart()
	{
		RuntimePlatform platform = Application.platform;
		Engine.Reset();
		Application.platform = platform;
		Application.dataPath = folder + "/Data";
		Application.persistentDataPath = folder + "/Persistent/Data";
		StateManagerGame.totalGoldenFruitsCollected = 0;
		AdvertisementManager.IsAdvVisible = false;
		DebugStreamer.message = "";
	}

	public void Dispose()
	{
		Directory.Delete(folder, true);
	}

	protected string SaveFile { get { return Path.Combine(folder, "testFile"); } }

	/// <summary>Builds the boot scene and steps until the splash screen is gone.</summary>
	protected void Boot()
	{
		BootScene.Start();
		Run(2);
		for (int i = 0; i < 300 && null != GameObject.Find("SplashScreen(Clone)"); i++) Engine.Step();
	}

	protected static void Run(int steps) { Engine.Steps(steps); }

	protected static GameObject Find(string name)
	{
		GameObject go = GameObject.Find(name);
		Assert.True(null != go, name + " not found");
		return go;
	}

	protected static T Get<T>(string name) where T : Component { return Find(name).GetComponent<T>(); }

	protected static StateManagerGame State { get { return Get<StateManagerGame>("StateManagerGame"); } }

	/// <summary>Presses the button on that object, then runs a step.</summary>
	protected static void Press(GameObject button)
	{
		button.GetComponent<UIButton>().Press();
		Engine.Step();
	}

	protected static void Press(string name) { Press(Find(name)); }

	protected static void NoScriptErrors()
	{
		Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
	}
}
