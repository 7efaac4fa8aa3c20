// The start: the engine's part and no more. Builds the boot scene and runs the frame step until
// the splash screen is gone.
using System;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		Engine.Reset();
		BootScene.Start();
		Engine.Step();
		for (int i = 0; i < 600 && null != GameObject.Find("SplashScreen(Clone)"); i++) Engine.Step();
		StateManagerGame state = GameObject.Find("StateManagerGame").GetComponent<StateManagerGame>();
		int managers = 0;
		foreach (GameObject go in GameObject.FindGameObjectsWithTag("Untagged"))
			if (go.name == "StateManagerGame" || go.name == "LevelDataHandler") managers++;
		Console.WriteLine("Boot done: " + managers + " managers (StateManagerGame, LevelDataHandler), save file " + (state.isSaveFilePresent ? "loaded" : "missing")
			+ ", splash " + (null == GameObject.Find("SplashScreen(Clone)") ? "removed" : "still shown") + ", state " + state.currGameState);
		return 0;
	}
}
