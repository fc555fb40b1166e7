// Stand-in for the Unity engine: the types and members that the game's scripts and the player call.
// Engine.cs runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class Object {
		public virtual string name { get; set; }
		internal virtual bool dead => false;

		// A destroyed object compares equal to null, as in Unity.
		public static bool operator == (Object a, Object b) {
			bool aNull = (object)a == null || a.dead, bNull = (object)b == null || b.dead;
			return aNull || bNull ? aNull && bNull : ReferenceEquals (a, b);
		}
		public static bool operator != (Object a, Object b) => !(a == b);

		/// <summary>
		/// The object is destroyed at once, while Unity defers destruction to the end of the frame.
		/// This stub also takes only a GameObject, where Unity also accepts a component.
		/// </summary>
		public static void Destroy (GameObject obj) { if (!obj.dead) Engine.Destroy (obj); }
		public static void DontDestroyOnLoad (GameObject target) { target.kept = true; }

		public static GameObject Instantiate (GameObject original) {
			GameObject copy = original.Copy (null);
			copy.name = original.name + "(Clone)";
			if (copy.activeInHierarchy)
				Engine.Enable (copy);
			return copy;
		}
	}

	public class GameObject : Object {
		internal List<Component> components = new List<Component> ();
		internal bool active = true, kept, destroyed;
		public Transform transform { get; }

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.all.Add (this);
		}

		internal override bool dead => destroyed;
		public bool activeSelf => active;
		public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive (bool value) {
			bool was = activeInHierarchy;
			active = value;
			if (!was && activeInHierarchy)
				Engine.Enable (this);
			if (was && !activeInHierarchy)
				Engine.Disable (this);
		}

		public T GetComponent<T> () {
			foreach (Component c in components)
				if (c is T found)
					return found;
			return default (T);
		}

		public T AddComponent<T> () where T : Component, new () {
			T c = new T ();
			c.gameObject = this;
			components.Add (c);
			// While a scene is being built, Awake and OnEnable wait until the whole scene exists;
			// Unity runs them inside AddComponent on an active object.
			if (!Engine.building && c is MonoBehaviour b && activeInHierarchy)
				Engine.Wake (b);
			return c;
		}

		internal GameObject Copy (Transform parent) {
			GameObject g = new GameObject (name);
			g.active = active;
			g.transform.parent = parent;
			g.transform.localPosition = transform.localPosition;
			g.transform.localScale = transform.localScale;
			g.transform.eulerAngles = transform.eulerAngles;
			foreach (Component c in components)
				if (c != transform)
					g.components.Add (c.Clone (g));
			foreach (Transform child in transform.children)
				child.gameObject.Copy (g.transform);
			return g;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		internal override bool dead => gameObject.dead;
		public T GetComponent<T> () => gameObject.GetComponent<T> ();

		/// <summary>
		/// This is a shallow copy: every field, private ones included, keeps its value, and
		/// references to the original hierarchy still point there. Unity copies only serialized
		/// fields and remaps references inside the copied hierarchy to the copy.
		/// </summary>
		internal virtual Component Clone (GameObject owner) {
			Component c = (Component)MemberwiseClone ();
			c.gameObject = owner;
			return c;
		}
	}

	public class Transform : Component {
		Transform parentTransform;
		internal List<Transform> children = new List<Transform> ();
		public Vector3 localPosition, eulerAngles, localScale = Vector3.one;

		public Vector3 position {
			// The world position is the sum of the local positions up the chain; unlike Unity, the
			// parents' rotation and scale are not applied.
			get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
			set => localPosition = parentTransform == null ? value : value - parentTransform.position;
		}

		// Keeps the world position, as Unity's setter does.
		public Transform parent {
			get => parentTransform;
			set {
				Vector3 world = position;
				parentTransform?.children.Remove (this);
				parentTransform = value;
				value?.children.Add (this);
				position = world;
			}
		}

		public int childCount => children.Count;
		public Transform GetChild (int index) => children [index];
	}

	internal class Routine {
		internal IEnumerator steps;
		internal double until;
		internal int frame;
		internal bool endOfFrame;
	}

	public class MonoBehaviour : Component {
		internal bool awoken, started;
		internal List<Routine> routines = new List<Routine> ();

		public void StartCoroutine (IEnumerator routine) {
			Routine r = new Routine { steps = routine };
			routines.Add (r);
			Engine.Step (this, r);
		}

		// Only a coroutine started by name stops here, and none is.
		public void StopCoroutine (string methodName) { }

		internal override Component Clone (GameObject owner) {
			MonoBehaviour b = (MonoBehaviour)base.Clone (owner);
			b.awoken = b.started = false;
			b.routines = new List<Routine> ();
			return b;
		}
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 one => new Vector3 (1, 1, 1);
		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator * (Vector3 a, float d) => new Vector3 (a.x * d, a.y * d, a.z * d);

		public static Vector3 MoveTowards (Vector3 current, Vector3 target, float maxDistanceDelta) {
			Vector3 d = target - current;
			float length = (float)Math.Sqrt (d.x * d.x + d.y * d.y + d.z * d.z);
			return length <= maxDistanceDelta ? target : current + d * (maxDistanceDelta / length);
		}

		public static Vector3 Lerp (Vector3 a, Vector3 b, float t) => a + (b - a) * Math.Clamp (t, 0f, 1f);
	}

	public struct Color {
		public float r, g, b, a;
		public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	// Orthographic, looking along +z, on a 540 x 960 screen that shows 40 units of height.
	public class Camera : Component {
		const float height = 960, width = 540, halfHeight = 20, halfWidth = halfHeight * width / height;

		public static Camera main {
			get {
				// The first active object with a Camera is returned, where Unity looks for the
				// camera tagged MainCamera.
				foreach (GameObject g in Engine.all)
					if (g.activeInHierarchy && g.GetComponent<Camera> () != null)
						return g.GetComponent<Camera> ();
				return null;
			}
		}

		public Ray ScreenPointToRay (Vector3 position) => new Ray (ViewportToWorldPoint (new Vector3 (position.x / width, position.y / height, 0)));

		public Vector3 ViewportToWorldPoint (Vector3 position) {
			Vector3 c = transform.position;
			return new Vector3 (c.x + (position.x * 2 - 1) * halfWidth, c.y + (position.y * 2 - 1) * halfHeight, c.z + position.z);
		}

		public Vector3 WorldToScreenPoint (Vector3 position) {
			Vector3 c = transform.position;
			return new Vector3 (((position.x - c.x) / halfWidth + 1) / 2 * width, ((position.y - c.y) / halfHeight + 1) / 2 * height, position.z - c.z);
		}
	}

	public struct Ray {
		internal Vector3 origin;
		internal Ray (Vector3 origin) { this.origin = origin; }
	}

	public struct RaycastHit {
		public Collider collider;
	}

	public static class Physics {
		// The nearest enabled box of an active object under the ray's origin, along +z.
		public static bool Raycast (Ray ray, out RaycastHit hitInfo) {
			hitInfo = new RaycastHit ();
			float nearest = float.MaxValue;
			foreach (BoxCollider box in Engine.Colliders ()) {
				Vector3 p = box.transform.position, half = box.size * 0.5f, o = ray.origin;
				if (Math.Abs (o.x - p.x) <= half.x && Math.Abs (o.y - p.y) <= half.y && p.z + half.z >= o.z && p.z - half.z < nearest) {
					nearest = p.z - half.z;
					hitInfo.collider = box;
				}
			}
			return hitInfo.collider != null;
		}
	}

	public class Collider : Component {
		public bool enabled = true, isTrigger;
	}

	public class BoxCollider : Collider {
		public Vector3 size = Vector3.one;
	}

	public class MeshRenderer : Component {
		public bool enabled = true;
	}

	public class SpriteRenderer : Component {
		public Color color = new Color (1, 1, 1, 1);
		public Sprite sprite;
	}

	// Placeholders: there is no picture or sound, only names.
	public class Sprite : Object { }
	public class AudioClip : Object { }

	public class TextMesh : Component {
		public string text;
		public Color color = new Color (1, 1, 1, 1);
	}

	public class ParticleSystem : Component {
		public bool isPlaying { get; private set; }
		public void Play () { isPlaying = true; }
		public void Stop () { isPlaying = false; }
	}

	public class AudioSource : Component {
		public AudioClip clip;
		public bool isPlaying { get; private set; }
		public void Play () { isPlaying = true; }
		public void Stop () { isPlaying = false; }
		public void Pause () { isPlaying = false; }
	}

	public static class AudioListener {
		public static float volume = 1;
	}

	// Kept in a file: PLAYERPREFS_FILE, or .playerprefs in the home folder.
	public static class PlayerPrefs {
		static Dictionary<string, string> values;

		static string Path => Environment.GetEnvironmentVariable ("PLAYERPREFS_FILE")
			?? System.IO.Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.UserProfile), ".playerprefs");

		static Dictionary<string, string> Values {
			get {
				if (values == null) {
					values = new Dictionary<string, string> ();
					if (File.Exists (Path))
						foreach (string line in File.ReadAllLines (Path))
							values [line.Substring (0, line.IndexOf ('='))] = line.Substring (line.IndexOf ('=') + 1);
				}
				return values;
			}
		}

		internal static void Reload () { values = null; }
		public static bool HasKey (string key) => Values.ContainsKey (key);
		public static int GetInt (string key, int defaultValue = 0) => Values.TryGetValue (key, out string v) && int.TryParse (v, out int i) ? i : defaultValue;
		public static void SetInt (string key, int value) { Values [key] = value.ToString (); }
		public static string GetString (string key) => Values.TryGetValue (key, out string v) ? v : "";
		public static void SetString (string key, string value) { Values [key] = value; }
		/// <summary>
		/// The file is written only here; Unity also writes the stored values on quit, while this
		/// stub does not.
		/// </summary>
		public static void Save () { File.WriteAllLines (Path, Values.Select (kv => kv.Key + "=" + kv.Value)); }
	}

	public static class Application {
		public static int loadedLevel => Engine.scene;
		public static string loadedLevelName => Engine.names [Engine.scene];
		public static void LoadLevel (int index) { Engine.pending = index; }
		public static void LoadLevel (string name) { Engine.pending = Engine.names.FindIndex (n => n.Equals (name, StringComparison.OrdinalIgnoreCase)); }
		public static void OpenURL (string url) { Console.WriteLine ("open url: " + url); }
		/// <summary>
		/// Only the flag that ends the player's loop is raised; unlike Unity, no OnApplicationQuit
		/// message is sent.
		/// </summary>
		public static void Quit () { Engine.quit = true; }
	}

	public enum KeyCode { Escape }

	public static class Input {
		internal static bool mouseDown;
		internal static KeyCode? key;
		public static Vector3 mousePosition { get; internal set; }
		public static bool GetMouseButtonDown (int button) => button == 0 && mouseDown;
		public static bool GetKeyDown (KeyCode code) => key == code;
	}

	public static class Time {
		public static float timeScale = 1;
		/// <summary>
		/// The frame time is fixed at one sixtieth of a second times timeScale, where Unity
		/// measures the real frame time.
		/// </summary>
		public static float deltaTime => timeScale / 60f;
		public static int frameCount { get; internal set; }
	}

	public static class Random {
		static System.Random random = new System.Random ();
		public static int Range (int min, int max) => min < max ? random.Next (min, max) : min;
		public static float Range (float min, float max) => min + (max - min) * (float)(random.Next (int.MaxValue) / (double)(int.MaxValue - 1));
	}

	public static class Debug {
		public static void Log (object message) { Console.Error.WriteLine (message); }
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public class WaitForEndOfFrame { }

	public class SpaceAttribute : Attribute {
		public SpaceAttribute (float height) { }
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction ();

	public class UnityEvent {
		UnityAction calls;
		public void AddListener (UnityAction call) { calls += call; }
		public void Invoke () { calls?.Invoke (); }
	}
}
