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
		Console.WriteLine("Boot done: state " + state.currGameState + ", save file " + (state.isSaveFilePresent ? "loaded" : "missing") + ", UIManager " + (null != GameObject.Find("UIManager") ? "active" : "hidden"));
		return 0;
	}
}
