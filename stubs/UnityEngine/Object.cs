// Stand-in for the engine (UnityEngine): objects, game objects and components, with the
// engine's rules for null checks, lookups by name and tag, and copying.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		// A destroyed object equals null, as in the engine.
		static bool IsNull(Object o) { return (object)o == null || o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object ? this == (Object)o : (o == null && IsNull(this)); }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static Object Instantiate(Object original) { return Engine.Instantiate(original, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Engine.Instantiate(original, position, rotation); }
		/// <summary>
		/// Destroy, DestroyObject and DestroyImmediate all make the same Engine.Destroy call. In
		/// Unity, Destroy is held back until after the current frame's Update loop, and only
		/// DestroyImmediate acts at once.
		/// </summary>
		public static void Destroy(Object obj) { Engine.Destroy(obj); }
		public static void DestroyObject(Object obj) { Engine.Destroy(obj); }
		public static void DestroyImmediate(Object obj) { Engine.Destroy(obj); }
		public static void DontDestroyOnLoad(Object target) { Engine.Keep(target); }

	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool inScene;
		internal bool kept;
		public string tag = "Untagged";
		// The object's own flag: Find, FindWithTag and the frame step see active objects only.
		public bool active = true;

		public GameObject(string name)
		{
			this.name = name;
			Engine.Attach(this, new Transform());
			Engine.AddToScene(this);
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return (Transform)components[0]; } }
		public Collider collider { get { return GetComponent(typeof(Collider)) as Collider; } }
		public Rigidbody rigidbody { get { return GetComponent(typeof(Rigidbody)) as Rigidbody; } }
		public Renderer renderer { get { return GetComponent(typeof(Renderer)) as Renderer; } }
		public AudioSource audio { get { return GetComponent(typeof(AudioSource)) as AudioSource; } }
		public GUIText guiText { get { return GetComponent(typeof(GUIText)) as GUIText; } }
		public ParticleEmitter particleEmitter { get { return GetComponent(typeof(ParticleEmitter)) as ParticleEmitter; } }

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}

		// By class name, subclasses included.
		public Component GetComponent(string type)
		{
			foreach (Component c in components)
			{
				if (c.destroyed) continue;
				for (Type t = c.GetType(); null != t; t = t.BaseType)
					if (t.Name == type) return c;
			}
			return null;
		}

		public T GetComponent<T>() where T : Component { return GetComponent(typeof(T)) as T; }

		public T GetComponentInChildren<T>() where T : Component
		{
			if (!active) return null;
			T own = GetComponent<T>();
			if (null != own) return own;
			foreach (Transform child in transform.children)
			{
				T found = child.gameObject.GetComponentInChildren<T>();
				if (null != found) return found;
			}
			return null;
		}

		public Component AddComponent(Type type) { return Engine.Attach(this, (Component)Activator.CreateInstance(type, true)); }
		public Component AddComponent(string className) { return AddComponent(Engine.FindType(className)); }
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public void SetActiveRecursively(bool state)
		{
			active = state;
			foreach (Transform child in transform.children) child.gameObject.SetActiveRecursively(state);
		}

		public void SendMessage(string methodName) { Engine.SendMessage(this, methodName, null, false); }
		public void SendMessage(string methodName, object value) { Engine.SendMessage(this, methodName, value, true); }

		public static GameObject Find(string name)
		{
			foreach (GameObject go in Engine.Scene)
				if (go.active && go.name == name) return go;
			return null;
		}

		public static GameObject FindWithTag(string tag)
		{
			GameObject[] all = FindGameObjectsWithTag(tag);
			return all.Length > 0 ? all[0] : null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			// Any tag string works here and an unknown one gives an empty array, while Unity
			// throws for a tag that is not defined in its tag list.
			List<GameObject> found = new List<GameObject>();
			foreach (GameObject go in Engine.Scene)
				if (go.active && go.tag == tag) found.Add(go);
			return found.ToArray();
		}
	}

	public class Component : Object
	{
		internal GameObject owner;

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }
		public Collider collider { get { return owner.collider; } }
		public Rigidbody rigidbody { get { return owner.rigidbody; } }
		public Renderer renderer { get { return owner.renderer; } }
		public AudioSource audio { get { return owner.audio; } }
		public GUIText guiText { get { return owner.guiText; } }
		public ParticleEmitter particleEmitter { get { return owner.particleEmitter; } }

		public Component GetComponent(Type type) { return owner.GetComponent(type); }
		public Component GetComponent(string type) { return owner.GetComponent(type); }
		public T GetComponent<T>() where T : Component { return owner.GetComponent<T>(); }

		// A copy of this component for another object; the engine's own components copy all
		// their state.
		internal virtual Component CopyFor(GameObject target)
		{
			Component copy = (Component)MemberwiseClone();
			copy.owner = null;
			copy.destroyed = false;
			return copy;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal float resumeAt;
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;

		// Scripts are copied the way the engine serializes them: public and [SerializeField]
		// fields only; a new instance keeps its own initial values for the rest.
		internal override Component CopyFor(GameObject target) { return (Component)Activator.CreateInstance(GetType(), true); }

		public Coroutine StartCoroutine(string methodName) { return Engine.StartCoroutine(this, (IEnumerator)Engine.Call(this, methodName, null, false)); }

		public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.AddInvoke(this, methodName, time, repeatRate); }
		public void CancelInvoke(string methodName) { Engine.CancelInvoke(this, methodName); }
	}

	public class ScriptableObject : Object { }

	public class Transform : Component
	{
		Vector3 localPos = Vector3.zero;
		Quaternion localRot = Quaternion.identity;
		Vector3 localScl = new Vector3(1, 1, 1);
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				// Keeps world position and rotation but leaves localScale as it was, while Unity's
				// parent setter also adjusts the local scale to keep the world scale.
				Vector3 worldPos = position;
				Quaternion worldRot = rotation;
				if (null != (object)parentTransform) parentTransform.children.Remove(this);
				parentTransform = value;
				if (null != (object)value) value.children.Add(this);
				position = worldPos;
				rotation = worldRot;
			}
		}

		internal Transform root { get { return null == (object)parentTransform ? this : parentTransform.root; } }

		public Quaternion localRotation { get { return localRot; } set { localRot = value; } }
		public Vector3 localScale { get { return localScl; } set { localScl = value; } }

		Vector3 lossyScale
		{
			get { return null == (object)parentTransform ? localScl : Vector3.Scale(parentTransform.lossyScale, localScl); }
		}

		public Vector3 position
		{
			get { return null == (object)parentTransform ? localPos : parentTransform.TransformPoint(localPos); }
			set { localPos = null == (object)parentTransform ? value : parentTransform.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return null == (object)parentTransform ? localRot : parentTransform.rotation * localRot; }
			set { localRot = null == (object)parentTransform ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		Vector3 TransformPoint(Vector3 point) { return position + rotation * Vector3.Scale(lossyScale, point); }

		Vector3 InverseTransformPoint(Vector3 point)
		{
			Vector3 local = Quaternion.Inverse(rotation) * (point - position);
			Vector3 scale = lossyScale;
			return new Vector3(scale.x == 0 ? 0 : local.x / scale.x, scale.y == 0 ? 0 : local.y / scale.y, scale.z == 0 ? 0 : local.z / scale.z);
		}

		// Moves along the object's own rotated axes.
		public void Translate(Vector3 translation) { position += rotation * translation; }
		// Moves along relativeTo's axes (world axes when it is null).
		public void Translate(Vector3 translation, Transform relativeTo) { position += null == relativeTo ? translation : relativeTo.rotation * translation; }

		internal override Component CopyFor(GameObject target) { return target.transform; }

		internal void CopyPlacement(Transform from)
		{
			localPos = from.localPos;
			localRot = from.localRot;
			localScl = from.localScl;
		}
	}
}
