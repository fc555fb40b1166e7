// Stand-in for the Unity host's frame loop: scenes, messages by name, coroutines, taps and
// triggers. The player registers the scenes and drives the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine {
		public static List<GameObject> all = new List<GameObject> ();
		public static List<string> names = new List<string> ();
		static List<Action> builders = new List<Action> ();
		internal static int scene, pending = -1;
		internal static bool building;
		internal static double time;
		public static bool quit;
		static bool mouseUp;
		static Collider pressed;
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)> ();

		public static void Register (string name, Action build) {
			names.Add (name);
			builders.Add (build);
		}

		// A fresh start: every object goes, saved values are read again, and the first scene loads.
		public static void Boot () {
			foreach (GameObject g in all.ToArray ())
				if (g.transform.parent == null)
					Object.Destroy (g);
			Time.timeScale = 1;
			AudioListener.volume = 1;
			PlayerPrefs.Reload ();
			quit = false;
			pending = 0;
			Frame ();
		}

		/// <summary>
		/// One frame runs in this order: a pending load, triggers, mouse messages, Start, Update,
		/// coroutines waiting on time or null, then those waiting for the end of the frame. Unlike
		/// Unity, no FixedUpdate or LateUpdate is called.
		/// </summary>
		public static void Frame () {
			if (pending >= 0)
				Load ();
			Time.frameCount++;
			time += Time.deltaTime;
			Triggers ();
			if (Input.mouseDown) {
				pressed = UnderPointer ();
				if (pressed != null)
					Send (pressed.gameObject, "OnMouseDown");
			}
			if (mouseUp && pressed != null) {
				Send (pressed.gameObject, "OnMouseUp");
				if (UnderPointer () == pressed)
					Send (pressed.gameObject, "OnMouseUpAsButton");
				pressed = null;
			}
			foreach (MonoBehaviour b in Behaviours ())
				if (!b.started && b.gameObject.activeInHierarchy) {
					b.started = true;
					if (Call (b, "Start") is IEnumerator routine)
						b.StartCoroutine (routine);
				}
			foreach (MonoBehaviour b in Behaviours ())
				if (b.started && b.gameObject.activeInHierarchy)
					Call (b, "Update");
			foreach (MonoBehaviour b in Behaviours ())
				Resume (b, false);
			foreach (MonoBehaviour b in Behaviours ())
				Resume (b, true);
		}

		public static void Press (Vector3 screenPoint) {
			Input.mousePosition = screenPoint;
			Input.mouseDown = true;
			Frame ();
			Input.mouseDown = false;
		}

		public static void Release (Vector3 screenPoint) {
			Input.mousePosition = screenPoint;
			mouseUp = true;
			Frame ();
			mouseUp = false;
		}

		public static void Key (KeyCode key) {
			Input.key = key;
			Frame ();
			Input.key = null;
		}

		public static void SendAll (string message, bool value) {
			foreach (MonoBehaviour b in Behaviours ())
				if (b.gameObject.activeInHierarchy)
					Call (b, message, value);
		}

		static void Load () {
			foreach (GameObject g in all.ToArray ())
				if (g.transform.parent == null && !g.kept && !g.dead)
					Object.Destroy (g);
			scene = pending;
			pending = -1;
			int first = all.Count;
			building = true;
			builders [scene] ();
			building = false;
			foreach (GameObject g in all.GetRange (first, all.Count - first))
				if (g.transform.parent == null && g.activeInHierarchy)
					Enable (g);
		}

		static Collider UnderPointer () {
			return Physics.Raycast (Camera.main.ScreenPointToRay (Input.mousePosition), out RaycastHit hit) ? hit.collider : null;
		}

		/// <summary>
		/// Each enabled trigger box is tested against each enabled non-trigger box, and only
		/// OnTriggerEnter is sent, on the first frame of overlap. Unlike Unity, no Rigidbody is
		/// needed, and OnTriggerStay and OnTriggerExit are never sent.
		/// </summary>
		static void Triggers () {
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)> ();
			List<BoxCollider> boxes = Colliders ();
			foreach (BoxCollider trigger in boxes)
				foreach (BoxCollider other in boxes)
					if (trigger.isTrigger && !other.isTrigger && Overlap (trigger, other)) {
						now.Add ((trigger, other));
						if (!touching.Contains ((trigger, other))) {
							Send (trigger.gameObject, "OnTriggerEnter", other);
							Send (other.gameObject, "OnTriggerEnter", trigger);
						}
					}
			touching = now;
		}

		/// <summary>
		/// This is an axis-aligned test on the sizes alone, centred on the transform positions.
		/// Unlike Unity, the box's scale, rotation and centre offset are ignored.
		/// </summary>
		static bool Overlap (BoxCollider a, BoxCollider b) {
			Vector3 d = a.transform.position - b.transform.position, reach = (a.size + b.size) * 0.5f;
			return Math.Abs (d.x) <= reach.x && Math.Abs (d.y) <= reach.y && Math.Abs (d.z) <= reach.z;
		}

		internal static List<BoxCollider> Colliders () => Live<BoxCollider> (box => box.enabled);
		static List<MonoBehaviour> Behaviours () => Live<MonoBehaviour> (b => b.awoken);

		// The components of type T on active objects that pass the filter.
		static List<T> Live<T> (Func<T, bool> keep) {
			List<T> list = new List<T> ();
			foreach (GameObject g in all)
				if (g.activeInHierarchy)
					foreach (Component c in g.components)
						if (c is T found && keep (found))
							list.Add (found);
			return list;
		}

		internal static void Wake (MonoBehaviour b) {
			if (!b.awoken) {
				b.awoken = true;
				Call (b, "Awake");
			}
			if (b.gameObject.activeInHierarchy)
				Call (b, "OnEnable");
		}

		internal static void Enable (GameObject g) {
			foreach (Component c in g.components.ToArray ())
				if (c is MonoBehaviour b && g.activeInHierarchy)
					Wake (b);
			foreach (Transform child in g.transform.children.ToArray ())
				if (child.gameObject.activeInHierarchy)
					Enable (child.gameObject);
		}

		// Deactivation sends OnDisable and stops the object's coroutines.
		internal static void Disable (GameObject g) {
			foreach (Transform child in g.transform.children.ToArray ())
				if (child.gameObject.activeSelf)
					Disable (child.gameObject);
			foreach (Component c in g.components.ToArray ())
				if (c is MonoBehaviour b && b.awoken) {
					b.routines.Clear ();
					Call (b, "OnDisable");
				}
		}

		internal static void Destroy (GameObject g) {
			if (g.activeInHierarchy)
				Disable (g);
			g.transform.parent?.children.Remove (g.transform);
			Remove (g);
		}

		static void Remove (GameObject g) {
			g.destroyed = true;
			all.Remove (g);
			foreach (Transform child in g.transform.children)
				Remove (child.gameObject);
		}

		static void Resume (MonoBehaviour b, bool endOfFrame) {
			foreach (Routine r in b.routines.ToArray ())
				if (b.routines.Contains (r) && r.endOfFrame == endOfFrame && (endOfFrame || r.frame < Time.frameCount && time >= r.until))
					Step (b, r);
		}

		internal static void Step (MonoBehaviour b, Routine r) {
			try {
				if (!r.steps.MoveNext ()) {
					b.routines.Remove (r);
					return;
				}
			} catch (Exception e) {
				Console.Error.WriteLine (e);
				b.routines.Remove (r);
				return;
			}
			r.frame = Time.frameCount;
			r.endOfFrame = r.steps.Current is WaitForEndOfFrame;
			r.until = time + (r.steps.Current is WaitForSeconds wait ? wait.seconds : 0);
		}

		static void Send (GameObject g, string message, params object[] args) {
			foreach (Component c in g.components.ToArray ())
				if (c is MonoBehaviour b && b.awoken && g.activeInHierarchy)
					Call (b, message, args);
		}

		// Messages go by name to public or private methods; an exception is printed and the frame goes on.
		static object Call (MonoBehaviour b, string message, params object[] args) {
			MethodInfo method = b.GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null)
				return null;
			try {
				return method.Invoke (b, method.GetParameters ().Length == 0 ? null : args);
			} catch (TargetInvocationException e) {
				Console.Error.WriteLine (e.InnerException);
				return null;
			}
		}
	}
}
