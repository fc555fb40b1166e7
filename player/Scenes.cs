// The six scenes, built in code: the game's scripts on their objects, their public fields wired.
// The camera at z -10 looks along +z; popups sit at z -2, buttons and texts at 0, the pause
// blocker at 5, the notes from 20 on.
using UnityEngine;
using UnityEngine.Events;

public static class Scenes
{
	/// <summary>
	/// CloneManager picks one entry uniformly by index and matches pooled copies by this name plus
	/// (Clone).
	/// </summary>
	static readonly string[] noteNames = { "5Note", "10Note", "50Note", "100Note", "500NewNote", "2000Note", "500OldNote", "1000OldNote" };

	/// <summary>
	/// This is registered as scene 0 and loaded at boot. AllInOne and UnityAdsME call
	/// DontDestroyOnLoad, so their root objects outlive later scene loads.
	/// </summary>
	public static void MainScreen () {
		Camera ();
		GameObject sound = Obj ("SoundManager", null);
		SoundManager manager = sound.AddComponent<SoundManager> ();
		manager.bg_audioSource = Source (sound, "Background");
		// The two middle sources get no clip.
		manager.sfx_audioSource = Source (sound, null);
		manager.extra_audioSource = Source (sound, null);
		manager.button_audioSource = Source (sound, "Click");
		Obj ("AllInOne", null).AddComponent<AllInOne> ();
		Obj ("UnityAdsME", null).AddComponent<UnityAdsME> ();

		MainScreenScript menu = Obj ("MainScreen", null).AddComponent<MainScreenScript> ();
		menu.MainObject = Obj ("MainObject", null);
		menu.HighScoreText = Text ("HighScoreText", menu.MainObject, "0", 18);
		menu.totalKeyText = Text ("totalKeyText", menu.MainObject, "", 16);
		menu.keyText = Text ("keyText", menu.MainObject, "", 14);
		// Each button's box is 2 high and the buttons are 3 apart (10, 7, 4 and so on), which
		// leaves a gap of 1 so that no tap point falls inside two buttons.
		Button ("PlayButton", menu.MainObject, 0, 10, menu.StartGame);
		Button ("ModeButton", menu.MainObject, 0, 7, menu.ModeButtonPressed);
		Button ("OptionButton", menu.MainObject, 0, 4, menu.OpenOption);
		Button ("AboutButton", menu.MainObject, 0, 1, menu.AboutUS);
		Button ("MoreAppButton", menu.MainObject, 0, -2, menu.MoreApp);
		Button ("RateButton", menu.MainObject, 0, -5, menu.RateUS);
		Button ("ShareButton", menu.MainObject, 0, -8, menu.ShareGame);
		Button ("ExitButton", menu.MainObject, 0, -11, menu.OnExit);

		// These panels are root objects at the same z as MainObject's buttons. When boxes tie on
		// z, the one created first wins the raycast, so where both panels are active, a tap at a
		// shared spot hits MainObject's button.
		menu.ModesObject = Hidden ("ModesObject", null, 0);
		Button ("Mode50Button", menu.ModesObject, 0, 7, menu.MoveMode50);
		Button ("Mode100Button", menu.ModesObject, 0, 4, menu.MoveMode100);
		Button ("Mode2000Button", menu.ModesObject, 0, 1, menu.MoveMode2000);
		Button ("BackButton", menu.ModesObject, 0, -2, menu.BackFromMode);

		menu.OptionObject = Hidden ("OptionObject", null, 0);
		menu.SoundTextONOFF = Text ("SoundTextONOFF", menu.OptionObject, "", 10);
		menu.SoundButton = Button ("SoundButton", menu.OptionObject, 0, 7, menu.SoundAction);
		menu.SoundButton.AddComponent<SpriteRenderer> ();
		// These sprites only carry names; there is no image behind them.
		menu.SoundOn = new Sprite { name = "SoundOn" };
		menu.SoundOff = new Sprite { name = "SoundOff" };
		Button ("TutorialButton", menu.OptionObject, 0, 4, menu.OpenTutorial);
		Button ("CloseOptionButton", menu.OptionObject, 0, 1, menu.CloseOption);

		// At z -2 the popup's boxes start at -2.5, ahead of the -0.5 of buttons at z 0, so its
		// button takes a tap over any button beneath it.
		menu.ContactUSPopUp = Hidden ("ContactUSPopUp", null, -2);
		Button ("CloseContactButton", menu.ContactUSPopUp, 0, 1, menu.CloseContact);
	}

	// The demo (tut1) loops on its own; Ok switches to the practice (tut2).
	public static void InfoScreen () {
		Camera cam = Camera ();
		Obj ("GameManager", null).AddComponent<GameManager> ().GameOverClip = new AudioClip { name = "GameOver" };

		GameObject tut1 = Obj ("tut1", null);
		GameObject tut2 = Hidden ("tut2", null, 0);
		InfoScreen info = tut1.AddComponent<InfoScreen> ();
		info.tut1 = tut1;
		info.tut2 = tut2;
		// Relative to tut1 at the origin, the four notes sit at y 18 and their targets at y -8, 4
		// apart in x from -6 to 6, all at z 20.
		info.Note1 = Obj ("Note1", tut1, -6, 18, 20).transform;
		info.Note2 = Obj ("Note2", tut1, -2, 18, 20).transform;
		info.Note3 = Obj ("Note3", tut1, 2, 18, 20).transform;
		info.Note4 = Obj ("Note4", tut1, 6, 18, 20).transform;
		info.pos1 = Obj ("pos1", tut1, -6, -8, 20).transform;
		info.pos2 = Obj ("pos2", tut1, -2, -8, 20).transform;
		info.pos3 = Obj ("pos3", tut1, 2, -8, 20).transform;
		info.pos4 = Obj ("pos4", tut1, 6, -8, 20).transform;
		info.HandIndication = Mark<HandIndication> ("HandIndication", tut1);
		info.wrong = Mark<wrongAnim> ("wrong", tut1);
		Button ("OkButton", tut1, 0, -14, info.OkScreen);
		Button ("HomeButton", tut1, 0, -17, info.HomeScreen);

		NoteCollectionInfoScreen practice = tut2.AddComponent<NoteCollectionInfoScreen> ();
		practice.cam = cam;
		practice.NoteCollectionClip = new AudioClip { name = "Collect" };
		// The text sits at local y 0 under a panel at y 17, so its world y is 17.
		practice.ScoreText = Text ("ScoreText", Obj ("ScorePanel", tut2, 0, 17), "0", 0);
		practice.WrongAnim = Mark<wrongAnim> ("WrongAnim", tut2);
		practice.particles = Obj ("Particles", tut2).AddComponent<ParticleSystem> ();
		practice.GotIt = Hidden ("GotIt", tut2, -2);
		// The button's local position is zero, so it takes GotIt's world place at z -2, in front
		// of the practice notes.
		Button ("GotItButton", practice.GotIt, 0, 0, practice.GotIT);
		// The listener is the InfoScreen component on tut1; the UnityEvent calls it directly, even
		// while tut1 is inactive.
		Button ("PlayButton", tut2, 0, -17, info.PlayScreen);
		// Because the spawner sits under the hidden tut2, CloneManager's Start, and so its
		// spawning loop, waits until tut2 becomes active.
		Spawner (cam, tut2);
	}

	// The main mode and the three single-note modes differ only in their tap handler.
	public static void Play<T> () where T : MonoBehaviour, new () {
		// T is only known to be a MonoBehaviour, so its members are set through dynamic. Each T
		// used must have public cam, ScoreText, NoteCollectionClip, wrongAnim and particles
		// members, or the binder throws while the scene is being built.
		Camera cam = Camera ();
		GameObject root = Obj ("GameManager", null);
		GameManager game = root.AddComponent<GameManager> ();
		game.GameOverClip = new AudioClip { name = "GameOver" };
		Obj ("KeyManager", null).AddComponent<KeyManager> ();
		// With a null parent, the spawner, its anchors and its CloneParent are all root objects.
		CloneManager clones = Spawner (cam, null);
		game.cloneParent = clones.CloneParent.gameObject;
		game.NE = clones.NE;
		game.NW = clones.NW;
		// The SE and SW corners are created but not stored anywhere.
		Corner<SE_Repostion> ("SE", null, cam);
		Corner<SW_Repostion> ("SW", null, cam);

		GameObject hud = Obj ("ScorePanel", null, 0, 17);
		game.scoreTextUI = Text ("scoreTextUI", hud, "0", 0);
		Button ("PauseButton", hud, 8, 1, game.OnPauseButton);
		// The camera shows y from -20 to 20, so this trigger at y -30 lies below the visible
		// screen. Its depth of 100 reaches the notes at z 20: a distance of 20 is within (100 + 1)
		// / 2.
		game.BottomColliderObject = Obj ("BottomCollider", null, 0, -30);
		BoxCollider bottom = game.BottomColliderObject.AddComponent<BoxCollider> ();
		bottom.size = new Vector3 (100, 4, 100);
		bottom.isTrigger = true;
		// The counter sits at local y -2 under the panel at 17, so its world y is 15. It starts at
		// 10.
		game.BottomColliderObject.AddComponent<HitNoteOnBottom> ().NoteLeftCounter = Text ("NoteLeftCounter", hud, "10", -2);

		// The blocker is 40 high, the camera's full view. At world z 5 its front is 4.5, behind
		// buttons at -0.5 but ahead of note bodies at 19.5. While it is shown, taps reach the
		// buttons but no longer the notes.
		game.collider = Hidden ("collider", Obj ("PauseBlocker", null, 0, 0, 5), 0);
		game.collider.AddComponent<BoxCollider> ().size = new Vector3 (100, 40, 1);
		game.GamePaused = Hidden ("GamePaused", null, -2);
		Button ("ResumeButton", game.GamePaused, 0, 3, game.CallThisWithoutPause);
		Button ("HomeButton", game.GamePaused, 0, 0, game.MoveToHomeScreen);

		game.KeyPopUp = Hidden ("KeyPopUp", null, -2);
		game.KeyPopUp.AddComponent<KeyPopEnable> ().timerText = Text ("timerText", game.KeyPopUp, "", 9);
		Button ("UseKeyButton", game.KeyPopUp, 0, 6, game.ContinuePlayGame);
		Button ("WatchAdButton", game.KeyPopUp, 0, 3, game.showAdsButtonPressed);
		// The listeners run in the order added: the game-over call first, then the popup is
		// hidden.
		Button ("SkipButton", game.KeyPopUp, 0, 0, game.DirectlyPopupGameover, () => game.KeyPopUp.SetActive (false));

		game.GameOverPopUp = Hidden ("GameOverPopUp", null, -2);
		game.ScoreText = Text ("ScoreText", game.GameOverPopUp, "0", 12);
		game.highScoreText = Text ("highScoreText", game.GameOverPopUp, "0", 10);
		game.highScoreParticle = Obj ("highScoreParticle", game.GameOverPopUp).AddComponent<ParticleSystem> ();
		Button ("ReplayButton", game.GameOverPopUp, 0, 6, game.PlayButtonPressed);
		Button ("HomeButton", game.GameOverPopUp, 0, 3, game.HomeButtonPressed);
		Button ("ShareButton", game.GameOverPopUp, 0, 0, game.ShareButtonPressed);
		Button ("RateButton", game.GameOverPopUp, 0, -3, game.RateUS);

		// The tap handler goes on the GameManager object last, after scoreTextUI exists to be
		// handed to it.
		dynamic taps = root.AddComponent<T> ();
		taps.cam = cam;
		taps.ScoreText = game.scoreTextUI;
		taps.NoteCollectionClip = new AudioClip { name = "Collect" };
		taps.wrongAnim = Mark<wrongAnim> ("wrongAnim", null);
		taps.particles = Obj ("Particles", null).AddComponent<ParticleSystem> ();
	}

	// The note prefabs (inactive, so their copies start inactive), the anchors and the spawner.
	static CloneManager Spawner (Camera cam, GameObject parent) {
		// The spawner object, CloneParent and anchors follow parent, but the note prefabs below
		// are always root objects.
		CloneManager clones = Obj ("CloneManager", parent).AddComponent<CloneManager> ();
		clones.CloneParent = Obj ("CloneParent", parent).transform;
		clones.NW = Corner<NW_Repostion> ("NW", parent, cam);
		clones.NE = Corner<NE_Repostion> ("NE", parent, cam);
		clones.Notes = new GameObject [noteNames.Length];
		for (int i = 0; i < noteNames.Length; i++) {
			// Hidden prefabs are left out of raycasts and trigger checks, and their NoteCloneMove
			// is not woken until a copy is activated.
			clones.Notes [i] = Hidden (noteNames [i], null, 0);
			clones.Notes [i].AddComponent<NoteCloneMove> ();
			GameObject body = Obj ("Body", clones.Notes [i]);
			// The body's box is 4 by 2 and is not a trigger, so overlapping the bottom trigger
			// sends OnTriggerEnter to both sides.
			body.AddComponent<BoxCollider> ().size = new Vector3 (4, 2, 1);
			body.AddComponent<MeshRenderer> ();
		}
		return clones;
	}

	// zPos 30 puts the anchors, and so the spawned notes, at z 20.
	static GameObject Corner<T> (string name, GameObject parent, Camera cam) where T : MonoBehaviour, new () {
		GameObject corner = Obj (name, parent);
		// The anchor types share no base type, so cam and zPos are set through dynamic.
		dynamic pin = corner.AddComponent<T> ();
		pin.cam = cam;
		pin.zPos = 30f;
		return corner;
	}

	static Camera Camera () {
		// Camera.main returns the first active object with a Camera. A load destroys the previous
		// scene's roots, so this is the camera found.
		return Obj ("Main Camera", null, 0, 0, -10).AddComponent<Camera> ();
	}

	static GameObject Obj (string name, GameObject parent, float x = 0, float y = 0, float z = 0) {
		GameObject g = new GameObject (name);
		if (parent != null)
			g.transform.parent = parent.transform;
		// The position is set after parenting, so x, y and z are relative to the parent. For
		// example, a text at y 12 under GameOverPopUp at z -2 ends up at world (0, 12, -2).
		g.transform.localPosition = new Vector3 (x, y, z);
		return g;
	}

	static GameObject Hidden (string name, GameObject parent, float z) {
		GameObject g = Obj (name, parent, 0, 0, z);
		g.SetActive (false);
		return g;
	}

	static GameObject Mark<T> (string name, GameObject parent) where T : MonoBehaviour, new () {
		// The object starts hidden, so T is not woken here; it wakes on activation, when the
		// SpriteRenderer is already in place.
		GameObject g = Hidden (name, parent, 0);
		g.AddComponent<SpriteRenderer> ();
		g.AddComponent<T> ();
		return g;
	}

	static TextMesh Text (string name, GameObject parent, string text, float y) {
		TextMesh mesh = Obj (name, parent, 0, y).AddComponent<TextMesh> ();
		mesh.text = text;
		return mesh;
	}

	static AudioSource Source (GameObject owner, string clip) {
		AudioSource source = owner.AddComponent<AudioSource> ();
		if (clip != null)
			source.clip = new AudioClip { name = clip };
		return source;
	}

	static GameObject Button (string name, GameObject parent, float x, float y, params UnityAction[] actions) {
		GameObject g = Obj (name, parent, x, y);
		// The box is 8 wide, 2 high and 1 deep, centred on the button.
		g.AddComponent<BoxCollider> ().size = new Vector3 (8, 2, 1);
		Button button = g.AddComponent<Button> ();
		button.incrementScale = new Vector3 (0.1f, 0.1f, 0);
		button.invoke = new UnityEvent ();
		foreach (UnityAction action in actions)
			button.invoke.AddListener (action);
		return g;
	}
}
