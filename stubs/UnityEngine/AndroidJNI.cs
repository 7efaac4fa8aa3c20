// Stand-in for the engine's Android JNI bridge (UnityEngine.AndroidJNI). No JVM here, so a small
// one: classes, fields and methods are handles by name; the only object is the current activity,
// of the class the host sets (none by default, so nothing is an instance of anything).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct jvalue
	{
		public IntPtr l;
	}

	public static class AndroidJNI
	{
		const string PLAYER_CLASS = "com/unity3d/player/UnityPlayer";
		static readonly List<string> names = new List<string>();
		static readonly Dictionary<IntPtr, string> objectClasses = new Dictionary<IntPtr, string>();

		/// <summary>Host: the class of UnityPlayer.currentActivity, or null for no activity.</summary>
		public static string ActivityClass;
		/// <summary>Every class looked up, in order.</summary>
		public static readonly List<string> ClassesFound = new List<string>();
		/// <summary>Every void method called, as "class.method".</summary>
		public static readonly List<string> MethodsCalled = new List<string>();

		internal static void Reset()
		{
			names.Clear();
			objectClasses.Clear();
			ActivityClass = null;
			ClassesFound.Clear();
			MethodsCalled.Clear();
		}

		static IntPtr Handle(string name)
		{
			int index = names.IndexOf(name);
			if (index < 0)
			{
				names.Add(name);
				index = names.Count - 1;
			}
			return new IntPtr(index + 1);
		}

		static string NameOf(IntPtr handle)
		{
			long index = handle.ToInt64() - 1;
			return index >= 0 && index < names.Count ? names[(int)index] : null;
		}

		public static int AttachCurrentThread() { return 0; }

		public static IntPtr FindClass(string name)
		{
			ClassesFound.Add(name);
			return Handle("class:" + name);
		}

		public static IntPtr GetStaticFieldID(IntPtr clazz, string name, string sig) { return Handle("field:" + NameOf(clazz) + "." + name); }

		public static IntPtr GetMethodID(IntPtr clazz, string name, string sig) { return Handle("method:" + NameOf(clazz).Substring(6) + "." + name); }

		public static IntPtr GetStaticObjectField(IntPtr clazz, IntPtr fieldID)
		{
			if (NameOf(fieldID) != "field:class:" + PLAYER_CLASS + ".currentActivity" || null == ActivityClass) return IntPtr.Zero;
			IntPtr activity = Handle("object:activity");
			objectClasses[activity] = "class:" + ActivityClass;
			return activity;
		}

		public static bool IsInstanceOf(IntPtr obj, IntPtr clazz)
		{
			string objectClass;
			return objectClasses.TryGetValue(obj, out objectClass) && objectClass == NameOf(clazz);
		}

		public static void CallVoidMethod(IntPtr obj, IntPtr methodID, jvalue[] args)
		{
			string method = NameOf(methodID).Substring(7);
			Console.WriteLine("[AndroidJNI] " + method);
			MethodsCalled.Add(method);
		}
	}
}
