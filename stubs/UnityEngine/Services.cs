// Stand-in for the engine (UnityEngine): application, time, input, log and immediate-mode GUI.
// What the host sets (platform, paths, keys, touches, tilt, clicks) and what the scripts asked
// for (addresses opened, scripts evaluated, quit, log lines, labels drawn) are kept here.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, OSXWebPlayer, WindowsWebPlayer, WindowsEditor, IPhonePlayer, Android }

	public static class Application
	{
		public static RuntimePlatform platform;
		public static string dataPath;
		public static string persistentDataPath;
		public static string loadedLevelName;
		public static int loadedLevel;
		public static readonly List<string> OpenedURLs = new List<string>();
		public static readonly List<string> EvaluatedScripts = new List<string>();
		public static bool HasQuit;

		static Application() { Reset(); }

		internal static void Reset()
		{
			platform = RuntimePlatform.WindowsPlayer;
			dataPath = System.IO.Path.Combine(Environment.CurrentDirectory, "Data");
			persistentDataPath = System.IO.Path.Combine(Environment.CurrentDirectory, "Persistent", "Data");
			loadedLevelName = null;
			loadedLevel = -1;
			OpenedURLs.Clear();
			EvaluatedScripts.Clear();
			HasQuit = false;
		}

		public static void LoadLevel(string name) { Engine.LoadLevel(name); }
		public static void LoadLevel(int index) { Engine.LoadLevel(Engine.BuildList[index]); }

		/// <summary>
		/// Only prints and records the address, while Unity opens it in the system's browser.
		/// </summary>
		public static void OpenURL(string url)
		{
			Console.WriteLine("[Application] OpenURL " + url);
			OpenedURLs.Add(url);
		}

		/// <summary>
		/// Only prints and records the script, while Unity runs it in the page that holds the web
		/// player.
		/// </summary>
		public static void ExternalEval(string script)
		{
			Console.WriteLine("[Application] ExternalEval " + script);
			EvaluatedScripts.Add(script);
		}

		/// <summary>
		/// Only prints and sets HasQuit, while Unity closes the player.
		/// </summary>
		public static void Quit()
		{
			Console.WriteLine("[Application] Quit");
			HasQuit = true;
		}
	}

	public static class Time
	{
		public static float deltaTime;
		public static float time;
		public static float timeScale = 1f;

		internal static void Reset()
		{
			deltaTime = 0;
			time = 0;
			timeScale = 1f;
		}
	}

	public static class Debug
	{
		public static readonly List<string> Lines = new List<string>();

		internal static void Reset() { Lines.Clear(); }

		public static void Log(object message)
		{
			Lines.Add(string.Empty + message);
			Console.WriteLine(message);
		}

		public static void LogError(object message)
		{
			Lines.Add(string.Empty + message);
			Console.Error.WriteLine(message);
		}
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;

		public Touch(int fingerId, Vector2 position, TouchPhase phase)
		{
			this.fingerId = fingerId;
			this.position = position;
			this.phase = phase;
		}
	}

	/// <summary>
	/// Members are numbered from 0 in this order, unlike Unity, where each key has a fixed value of
	/// its own (Backspace is 8, A is 97), so casts between KeyCode and int give other numbers here.
	/// </summary>
	public enum KeyCode
	{
		None, Backspace, Tab, Return, Escape, Space,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow, DownArrow, RightArrow, LeftArrow
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> heldBefore = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> wentDown = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> wentUp = new HashSet<KeyCode>();
		static Touch[] current = new Touch[0];

		public static Vector3 acceleration;
		public static Vector3 mousePosition;

		internal static void Reset()
		{
			held.Clear();
			heldBefore.Clear();
			wentDown.Clear();
			wentUp.Clear();
			current = new Touch[0];
			acceleration = Vector3.zero;
			mousePosition = Vector3.zero;
		}

		/// <summary>Host: holds or lets go of a key; GetKeyDown/GetKeyUp see it on the next step.</summary>
		public static void SetKey(KeyCode key, bool down)
		{
			if (down) held.Add(key); else held.Remove(key);
		}

		/// <summary>Host: the touches on the screen from the next step on.</summary>
		public static void SetTouches(params Touch[] touchesNow) { current = touchesNow; }

		internal static void BeginStep()
		{
			wentDown.Clear();
			wentUp.Clear();
			foreach (KeyCode k in held) if (!heldBefore.Contains(k)) wentDown.Add(k);
			foreach (KeyCode k in heldBefore) if (!held.Contains(k)) wentUp.Add(k);
			heldBefore.Clear();
			heldBefore.UnionWith(held);
		}

		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return wentDown.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return wentUp.Contains(key); }
		public static bool anyKeyDown { get { return wentDown.Count > 0; } }

		public static int touchCount { get { return current.Length; } }
		public static Touch[] touches { get { return (Touch[])current.Clone(); } }
		public static Touch GetTouch(int index) { return current[index]; }
	}

	public class GUISkin
	{
		public Font font;
	}

	public sealed class GUILayoutOption { }

	public static class GUI
	{
		public static GUISkin skin = new GUISkin();
		/// <summary>Labels drawn in the last step's OnGUI.</summary>
		public static readonly List<string> Labels = new List<string>();
		/// <summary>Where textures were drawn in the last step's OnGUI.</summary>
		public static readonly List<Rect> TextureRects = new List<Rect>();
		static readonly List<string> clicks = new List<string>();

		internal static void Reset()
		{
			skin = new GUISkin();
			clicks.Clear();
			BeginFrame();
		}

		internal static void BeginFrame()
		{
			Labels.Clear();
			TextureRects.Clear();
		}

		/// <summary>Host: clicks the button with this caption at the next OnGUI that draws it.</summary>
		public static void Click(string caption) { clicks.Add(caption); }

		internal static bool TakeClick(string caption) { return clicks.Remove(caption); }

		/// <summary>
		/// Only records the rectangle and draws nothing, unlike Unity; the texture, scale mode,
		/// blending and aspect are ignored.
		/// </summary>
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect)
		{
			TextureRects.Add(position);
		}
	}

	// Layout has no screen here: layout calls do nothing, labels are kept, buttons answer clicks.
	public static class GUILayout
	{
		public static void Label(string text, params GUILayoutOption[] options) { GUI.Labels.Add(text); }
		public static bool Button(string text, params GUILayoutOption[] options) { return GUI.TakeClick(text); }
		public static GUILayoutOption Height(float height) { return new GUILayoutOption(); }
		public static void Space(float pixels) { }
		public static void BeginArea(Rect screenRect) { }
		public static void EndArea() { }
		public static void BeginHorizontal(params GUILayoutOption[] options) { }
		public static void EndHorizontal() { }
	}
}
