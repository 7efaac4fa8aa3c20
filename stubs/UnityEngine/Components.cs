// Stand-in for the engine (UnityEngine): the built-in components the scripts use. No physics
// engine, renderer or sound card here: colliders hold their box for the trigger pass, the rest
// keeps what the scripts set.
namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = new Vector3(1, 1, 1);

		// The world box, position + center with size, overlapping in x and y.
		internal bool Overlaps(BoxCollider other)
		{
			Vector3 a = transform.position + center, b = other.transform.position + other.center;
			return Mathf.Abs(a.x - b.x) < (size.x + other.size.x) * 0.5f
				&& Mathf.Abs(a.y - b.y) < (size.y + other.size.y) * 0.5f;
		}
	}

	public class Rigidbody : Component { }

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool isPlaying;
		public int timesPlayed;

		public void Play() { isPlaying = true; timesPlayed++; }
		public void Stop() { isPlaying = false; }
	}

	public class ParticleEmitter : Component
	{
		public bool emit = true;
	}

	public class Font : Object { }

	public class Texture : Object { }

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public enum TextAlignment { Left, Center, Right }

	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

	public class GUIText : Behaviour
	{
		public string text = "";
		public int fontSize;
		public TextAnchor anchor;
		public TextAlignment alignment;
		public Vector2 pixelOffset;
	}

	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit
	{
		public Vector3 point;
	}

	public class Camera : Behaviour
	{
		// The object tagged "MainCamera".
		public static Camera main
		{
			get
			{
				GameObject go = GameObject.FindWithTag("MainCamera");
				return null == go ? null : go.GetComponent<Camera>();
			}
		}

		public Ray ScreenPointToRay(Vector3 position) { return new Ray(position, new Vector3(0, 0, 1)); }
	}

	public static class Physics
	{
		// No physics world here: a ray hits nothing.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit();
			return false;
		}
	}

	public enum iPhoneGeneration { Unknown, iPhone, iPhone3G, iPhone3GS, iPodTouch1Gen, iPodTouch2Gen, iPodTouch3Gen, iPad1Gen, iPhone4 }

	public static class iPhoneSettings
	{
		// The host sets it.
		public static iPhoneGeneration generation;
	}
}
