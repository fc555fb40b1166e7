// The host's part: registers the six scenes, starts MainScreen1 and runs frames on the commands
// read from standard input, one a line.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// Boot loads the first registered scene before any command is read. The loop ends on the quit
	/// flag, at the end of input, or on a line that is just quit, with or without spaces around it.
	/// </summary>
	public static void Main () {
		Boot ();
		string line;
		while (!Engine.quit && (line = Console.ReadLine ()) != null && line.Trim () != "quit")
			Run (line);
	}

	/// <summary>
	/// Scenes are registered only while the name list is empty, so a second Boot reuses them. The
	/// registration order gives the scene indexes: MainScreen1 is 0, and Engine.Boot loads scene 0.
	/// </summary>
	public static void Boot () {
		if (Engine.names.Count == 0) {
			Engine.Register ("MainScreen1", Scenes.MainScreen);
			Engine.Register ("infoScreen", Scenes.InfoScreen);
			Engine.Register ("scene", Scenes.Play<NoteCollection>);
			Engine.Register ("Scene50", Scenes.Play<NoteCollection50>);
			Engine.Register ("Scene100", Scenes.Play<NoteCollection100>);
			Engine.Register ("Scene2000", Scenes.Play<NoteCollection2000>);
		}
		Engine.Boot ();
	}

	public static void Run (string line) {
		// The line splits into at most two parts, so in click Play Button the name is Play Button,
		// with its space kept.
		string[] words = line.Trim ().Split (' ', 2);
		string arg = words.Length > 1 ? words [1].Trim () : "";
		switch (words [0]) {
		case "click":
			GameObject target = Find (arg);
			if (target == null)
				Console.WriteLine ("no active object named " + arg);
			else
				Tap (target);
			break;
		case "wait":
			if (!float.TryParse (arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
				Console.WriteLine ("wait takes seconds");
			// Each second is sixty frames of game time, so wait 1.5 runs 90 frames. A value that
			// failed to parse leaves seconds at 0, so no frame runs. The loop stops early once a
			// frame sets the quit flag.
			for (int i = 0; i < Math.Round (seconds * 60) && !Engine.quit; i++)
				Engine.Frame ();
			break;
		case "key":
			if (arg == "escape")
				Engine.Key (KeyCode.Escape);
			else
				Console.WriteLine ("unknown key: " + arg);
			break;
		case "pause":
			Engine.SendAll ("OnApplicationFocus", false);
			Engine.SendAll ("OnApplicationPause", true);
			break;
		case "resume":
			Engine.SendAll ("OnApplicationPause", false);
			Engine.SendAll ("OnApplicationFocus", true);
			break;
		case "look":
			Console.WriteLine (Application.loadedLevelName);
			foreach (GameObject g in Engine.all.ToArray ())
				if (g.transform.parent == null)
					Print (g.transform, 1);
			break;
		case "":
			break;
		default:
			Console.WriteLine ("unknown command: " + words [0]);
			break;
		}
	}

	/// <summary>
	/// Returns the first match in creation order among objects active in their hierarchy; a hidden
	/// object of the same name is passed over.
	/// </summary>
	public static GameObject Find (string name) {
		foreach (GameObject g in Engine.all)
			if (g.name == name && g.activeInHierarchy)
				return g;
		return null;
	}

	// Press and release on the object's collider, or its first child's, then one more frame.
	public static void Tap (GameObject target) {
		BoxCollider box = target.GetComponent<BoxCollider> ();
		if (box == null && target.transform.childCount > 0)
			box = target.transform.GetChild (0).GetComponent<BoxCollider> ();
		if (box == null) {
			Console.WriteLine (target.name + " has nothing to tap");
			return;
		}
		// The press raycasts at this screen point and takes the nearest box there, which can
		// belong to an object lying in front of the target.
		Vector3 point = Camera.main.WorldToScreenPoint (box.transform.position);
		Engine.Press (point);
		Engine.Release (point);
		Engine.Frame ();
	}

	static void Print (Transform t, int depth) {
		if (!t.gameObject.activeSelf)
			return;
		TextMesh text = t.GetComponent<TextMesh> ();
		Console.WriteLine (new string (' ', 2 * depth) + t.name + (text != null ? " \"" + text.text + "\"" : ""));
		for (int i = 0; i < t.childCount; i++)
			Print (t.GetChild (i), depth + 1);
	}
}
