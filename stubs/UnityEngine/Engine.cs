// Stand-in for the engine (UnityEngine): the scene and the player loop. Host-facing: Reset,
// SetBuildList, SceneBuilders, Prefab and Step; the rest is what the engine does behind the scripts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		static readonly List<GameObject> scene = new List<GameObject>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
		static readonly HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static string pendingLoad;
		static int loadedToAnnounce = -1;

		/// <summary>Scene names by build index (the host sets it; index 0 is the boot scene).</summary>
		public static string[] BuildList = new string[0];
		/// <summary>The host's builder per scene name: creates that scene's objects after a load.</summary>
		public static readonly Dictionary<string, Action> SceneBuilders = new Dictionary<string, Action>();
		/// <summary>Exceptions the scripts threw inside engine messages (logged, then the step goes on).</summary>
		public static readonly List<Exception> Exceptions = new List<Exception>();

		class InvokeEntry
		{
			public MonoBehaviour owner;
			public string methodName;
			public float nextTime;
			public float rate;
		}

		internal static IEnumerable<GameObject> Scene { get { return scene.ToArray(); } }

		/// <summary>Empties the scene and sets every engine setting back to its start.</summary>
		public static void Reset()
		{
			foreach (GameObject go in scene) go.destroyed = true;
			scene.Clear();
			behaviours.Clear();
			coroutines.Clear();
			invokes.Clear();
			touching.Clear();
			Exceptions.Clear();
			SceneBuilders.Clear();
			BuildList = new string[0];
			pendingLoad = null;
			loadedToAnnounce = -1;
			Time.Reset();
			Input.Reset();
			Application.Reset();
			GUI.Reset();
			Debug.Reset();
			AndroidJNI.Reset();
			OpenFeint.Reset();
			iPhoneSettings.generation = iPhoneGeneration.Unknown;
		}

		/// <summary>Sets the build list; the first scene is the one loaded now.</summary>
		public static void SetBuildList(params string[] sceneNames)
		{
			BuildList = sceneNames;
			Application.loadedLevel = 0;
			Application.loadedLevelName = sceneNames[0];
		}

		/// <summary>Takes an object and its children out of the scene, for an inspector field to hold.</summary>
		public static GameObject Prefab(GameObject go)
		{
			go.inScene = false;
			scene.Remove(go);
			foreach (Transform child in go.transform.children) Prefab(child.gameObject);
			return go;
		}

		/// <summary>One pass of the player loop.</summary>
		public static void Step(float seconds = 1f / 60f)
		{
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			Input.BeginStep();
			AwakePending();
			if (loadedToAnnounce >= 0)
			{
				int index = loadedToAnnounce;
				loadedToAnnounce = -1;
				foreach (MonoBehaviour mb in Running(false)) Call(mb, "OnLevelWasLoaded", index, true);
			}
			foreach (MonoBehaviour mb in Running(false))
			{
				if (mb.started || !mb.enabled || !Alive(mb)) continue;
				mb.started = true;
				Call(mb, "Start", null, false);
			}
			// Unity runs FixedUpdate zero or more times per frame at a fixed timestep. This stub
			// instead runs FixedUpdate and the trigger pass exactly once per step whenever time is
			// not paused.
			if (Time.timeScale != 0)
			{
				Send("FixedUpdate");
				Triggers();
			}
			Send("Update");
			RunInvokes();
			RunCoroutines();
			Send("LateUpdate");
			GUI.BeginFrame();
			Send("OnGUI");
			if (null != pendingLoad) Load();
		}

		public static void Steps(int count, float seconds = 1f / 60f)
		{
			for (int i = 0; i < count; i++) Step(seconds);
		}

		internal static void AddToScene(GameObject go)
		{
			go.inScene = true;
			scene.Add(go);
		}

		internal static Component Attach(GameObject go, Component c)
		{
			c.owner = go;
			go.components.Add(c);
			MonoBehaviour mb = c as MonoBehaviour;
			if (null != mb) behaviours.Add(mb);
			return c;
		}

		internal static Type FindType(string className)
		{
			foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				foreach (Type t in assembly.GetTypes())
					if (t.Name == className && typeof(Component).IsAssignableFrom(t)) return t;
			}
			throw new ArgumentException("No component class named " + className);
		}

		static bool Alive(Component c)
		{
			return !c.destroyed && null != c.owner && c.owner.inScene && c.owner.active;
		}

		static List<MonoBehaviour> Running(bool startedOnly)
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			behaviours.RemoveAll(mb => mb.destroyed);
			foreach (MonoBehaviour mb in behaviours)
				if (Alive(mb) && (!startedOnly || (mb.started && mb.enabled))) list.Add(mb);
			return list;
		}

		static void AwakePending()
		{
			foreach (MonoBehaviour mb in Running(false)) Awake(mb);
		}

		static void Awake(MonoBehaviour mb)
		{
			if (mb.awoken || !Alive(mb)) return;
			mb.awoken = true;
			Call(mb, "Awake", null, false);
		}

		static void Send(string message)
		{
			foreach (MonoBehaviour mb in Running(true))
				if (Alive(mb)) Call(mb, message, null, false);
		}

		static MethodInfo FindMethod(Type type, string name)
		{
			string key = type.FullName + "." + name;
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; null != t && t != typeof(MonoBehaviour) && null == found; t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name == name && m.GetParameters().Length <= 1 && (null == found || m.GetParameters().Length > found.GetParameters().Length)) found = m;
				}
			}
			methods[key] = found;
			return found;
		}

		// Calls a script's method by name, private ones too; one that takes no parameter is called
		// without the value. An exception is logged and kept, and the caller goes on.
		internal static object Call(MonoBehaviour target, string name, object value, bool hasValue)
		{
			MethodInfo m = FindMethod(target.GetType(), name);
			if (null == m) return null;
			object[] args = m.GetParameters().Length == 0 ? new object[0] : new object[] { hasValue ? value : null };
			try
			{
				object result = m.Invoke(target, args);
				// A Start written as a coroutine runs as one.
				if (result is IEnumerator && name == "Start") StartCoroutine(target, (IEnumerator)result);
				return result;
			}
			catch (TargetInvocationException e)
			{
				Exceptions.Add(e.InnerException);
				Debug.LogError(e.InnerException);
				return null;
			}
		}

		internal static void SendMessage(GameObject go, string methodName, object value, bool hasValue)
		{
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (null != mb && !mb.destroyed) Call(mb, methodName, value, hasValue);
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine co = new Coroutine { owner = owner, routine = routine };
			if (null != routine && Advance(co)) coroutines.Add(co);
			return co;
		}

		static bool Advance(Coroutine co)
		{
			bool more;
			try { more = co.routine.MoveNext(); }
			catch (Exception e)
			{
				Exceptions.Add(e);
				Debug.LogError(e);
				return false;
			}
			WaitForSeconds wait = more ? co.routine.Current as WaitForSeconds : null;
			// Any yield other than WaitForSeconds resumes at the current time. A coroutine started
			// earlier in the same step, from Start or Update, therefore advances twice in that
			// step, unlike Unity, where yield null waits for the next frame.
			co.resumeAt = null == wait ? Time.time : Time.time + wait.seconds;
			return more;
		}

		static void RunCoroutines()
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.owner.destroyed) { coroutines.Remove(co); continue; }
				// A coroutine on an inactive object is only paused here and resumes once the
				// object is active again. Unity instead stops a GameObject's coroutines when the
				// object is deactivated.
				if (!Alive(co.owner) || Time.time < co.resumeAt || !coroutines.Contains(co)) continue;
				if (!Advance(co)) coroutines.Remove(co);
			}
		}

		internal static void AddInvoke(MonoBehaviour owner, string methodName, float delay, float rate)
		{
			invokes.Add(new InvokeEntry { owner = owner, methodName = methodName, nextTime = Time.time + delay, rate = rate });
		}

		internal static void CancelInvoke(MonoBehaviour owner, string methodName)
		{
			invokes.RemoveAll(i => i.owner == owner && i.methodName == methodName);
		}

		static void RunInvokes()
		{
			foreach (InvokeEntry entry in invokes.ToArray())
			{
				if (entry.owner.destroyed) { invokes.Remove(entry); continue; }
				if (!Alive(entry.owner) || Time.time < entry.nextTime || !invokes.Contains(entry)) continue;
				if (entry.rate > 0) entry.nextTime += entry.rate; else invokes.Remove(entry);
				Call(entry.owner, entry.methodName, null, false);
			}
		}

		static GameObject Root(GameObject go) { return go.transform.root.gameObject; }

		// A collider belongs to the Rigidbody on its own object or, failing that, its nearest parent's.
		static bool HasBody(Collider c)
		{
			for (Transform t = c.owner.transform; null != (object)t; t = t.parent)
				if (null != t.gameObject.rigidbody) return true;
			return false;
		}

		// Two box colliders (x and y only) overlapping, at least one belonging to a Rigidbody,
		// not in one hierarchy: OnTriggerEnter on the first step, OnTriggerStay after.
		static void Triggers()
		{
			List<BoxCollider> boxes = new List<BoxCollider>();
			foreach (GameObject go in scene)
			{
				if (!go.active) continue;
				foreach (Component c in go.components)
				{
					BoxCollider box = c as BoxCollider;
					if (null != box && !box.destroyed && box.enabled) boxes.Add(box);
				}
			}
			HashSet<Tuple<Collider, Collider>> now = new HashSet<Tuple<Collider, Collider>>();
			for (int i = 0; i < boxes.Count; i++)
			{
				for (int j = i + 1; j < boxes.Count; j++)
				{
					BoxCollider a = boxes[i], b = boxes[j];
					if (!Alive(a) || !Alive(b)) continue;
					if (!HasBody(a) && !HasBody(b)) continue;
					if (Root(a.owner) == Root(b.owner) || !a.Overlaps(b)) continue;
					Tuple<Collider, Collider> pair = Tuple.Create<Collider, Collider>(a, b);
					now.Add(pair);
					string message = touching.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter";
					SendMessage(a.owner, message, b, true);
					if (Alive(b) && Alive(a)) SendMessage(b.owner, message, a, true);
				}
			}
			foreach (Tuple<Collider, Collider> pair in touching)
			{
				if (now.Contains(pair)) continue;
				if (Alive(pair.Item1) && Alive(pair.Item2))
				{
					SendMessage(pair.Item1.owner, "OnTriggerExit", pair.Item2, true);
					SendMessage(pair.Item2.owner, "OnTriggerExit", pair.Item1, true);
				}
			}
			touching.Clear();
			touching.UnionWith(now);
		}

		internal static void Destroy(Object obj)
		{
			if (null == (object)obj || obj.destroyed) return;
			GameObject go = obj as GameObject;
			// Destruction takes effect at once in this stub, while Unity defers Object.Destroy
			// until after the current Update loop. Code that checks an object right after
			// destroying it sees it gone here.
			if (null != go)
			{
				foreach (Transform child in go.transform.children.ToArray()) Destroy(child.gameObject);
				Transform parent = go.transform.parent;
				if (null != (object)parent) parent.children.Remove(go.transform);
				foreach (Component c in go.components) c.destroyed = true;
				go.destroyed = true;
				go.inScene = false;
				scene.Remove(go);
				return;
			}
			Component comp = obj as Component;
			if (null != comp)
			{
				// Destroying a Transform is silently ignored here, whereas Unity refuses it with
				// an error.
				if (comp is Transform) return;
				comp.destroyed = true;
				comp.owner.components.Remove(comp);
				return;
			}
			obj.destroyed = true;
		}

		internal static void Keep(Object target)
		{
			GameObject go = target as GameObject;
			if (null == (object)go && target is Component) go = ((Component)target).owner;
			if (null != (object)go) Root(go).kept = true;
		}

		internal static void LoadLevel(string sceneName)
		{
			pendingLoad = sceneName;
		}

		// At the end of the step: the scene's objects go, except those kept; the host builds the
		// new scene; the next step sends OnLevelWasLoaded(index) before any Start.
		static void Load()
		{
			string sceneName = pendingLoad;
			pendingLoad = null;
			foreach (GameObject go in scene.ToArray())
				if (!go.destroyed && null == (object)go.transform.parent && !go.kept) Destroy(go);
			Application.loadedLevelName = sceneName;
			Application.loadedLevel = Array.IndexOf(BuildList, sceneName);
			Action builder;
			if (SceneBuilders.TryGetValue(sceneName, out builder)) builder();
			loadedToAnnounce = Application.loadedLevel;
		}

		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original as GameObject;
			if (null == (object)source) source = ((Component)original).owner;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(source, map);
			foreach (KeyValuePair<Object, Object> pair in map)
			{
				if (pair.Key is MonoBehaviour) CopyFields(pair.Key, pair.Value, map);
			}
			copy.name = source.name + "(Clone)";
			copy.transform.position = position ?? source.transform.position;
			copy.transform.rotation = rotation ?? source.transform.rotation;
			// Awake runs on the copy at once.
			foreach (KeyValuePair<Object, Object> pair in map)
			{
				MonoBehaviour mb = pair.Value as MonoBehaviour;
				if (null != mb) Awake(mb);
			}
			return original is GameObject ? copy : map[original];
		}

		static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name);
			copy.tag = source.tag;
			copy.active = source.active;
			map[source] = copy;
			foreach (Component c in source.components)
			{
				Component made = c.CopyFor(copy);
				if (!(c is Transform)) Attach(copy, made);
				map[c] = made;
			}
			copy.transform.CopyPlacement(source.transform);
			foreach (Transform child in source.transform.children)
			{
				GameObject childCopy = CopyTree(child.gameObject, map);
				childCopy.transform.parent = copy.transform;
				childCopy.transform.CopyPlacement(child);
			}
			return copy;
		}

		static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); null != t && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					bool serialized = (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsNotSerialized && !f.IsInitOnly;
					if (serialized && Serializable(f.FieldType)) f.SetValue(to, Remap(f.GetValue(from), map));
				}
			}
		}

		/// <summary>
		/// Classes that implement IEnumerable are left out, so List&lt;T&gt; fields are not copied
		/// to a clone, unlike Unity, which serializes List&lt;T&gt;. Values of serializable classes
		/// are also shared by reference through Remap, where Unity gives the copy its own instance.
		/// </summary>
		static bool Serializable(Type t)
		{
			if (t.IsArray) return Serializable(t.GetElementType());
			return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
				|| (t.IsValueType && t.Namespace == "UnityEngine") || (t.IsClass && t.IsSerializable && !typeof(IEnumerable).IsAssignableFrom(t));
		}

		// References into the copied hierarchy point at the copy.
		static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			Object mapped;
			if (null != (object)o) return map.TryGetValue(o, out mapped) ? mapped : o;
			Array array = value as Array;
			if (null == array) return value;
			Array clone = (Array)array.Clone();
			for (int i = 0; i < clone.Length; i++) clone.SetValue(Remap(clone.GetValue(i), map), i);
			return clone;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }
}
