/*
 * Drives the whole game through xUnit tests the way a player would: each test boots the program
 * against its own prefs file with console output captured, then issues text commands through
 * Program.Run, steps frames with Engine.Frame and taps notes with Program.Tap. Helpers look
 * objects up by name, read their texts and components, and take a note's value from the digits its
 * name starts with. TapNote, Misses and Over step frames until a note is tappable or has passed
 * the bottom, so tests follow the spawner instead of fixed timings. URLs, shares and ads are
 * checked by searching the captured console text. Tests run one at a time because they share the
 * process console, the environment variable and static game state such as CloneManager.Instance
 * and NoteCloneMove.speeder.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Each test starts the game as the player does, with its saved values in a file of its own, and
// drives it with the player's commands, frames and taps.
public class GameTests : IDisposable
{
	/// <summary>
	/// xUnit builds a new instance for each test, so every test gets a fresh empty temp file for
	/// its saved values.
	/// </summary>
	readonly string prefs = Path.GetTempFileName ();
	/// <summary>
	/// Kept so Dispose can put the real console back after the test.
	/// </summary>
	readonly TextWriter console = Console.Out;
	readonly StringWriter output = new StringWriter ();

	/// <summary>
	/// The variable is set before Program.Boot so the boot reads and writes this test's file, and
	/// the console is redirected first so boot output is captured too.
	/// </summary>
	public GameTests () {
		Environment.SetEnvironmentVariable ("PLAYERPREFS_FILE", prefs);
		Console.SetOut (output);
		Program.Boot ();
	}

	/// <summary>
	/// Runs after each test: restores the console and removes the prefs file so no saved value
	/// leaks into the next test.
	/// </summary>
	public void Dispose () {
		Console.SetOut (console);
		File.Delete (prefs);
	}

	/// <summary>
	/// Commands run in the given order, each finishing before the next starts.
	/// </summary>
	static void Do (params string[] commands) {
		foreach (string command in commands)
			Program.Run (command);
	}

	static GameObject Find (string name) => Program.Find (name);
	static bool Active (string name) => Find (name) != null;
	/// <summary>
	/// Find returns null for an inactive or absent object, so calling this on one throws a
	/// NullReferenceException.
	/// </summary>
	static string Text (string name) => Find (name).GetComponent<TextMesh> ().text;
	static T Get<T> (string name) => Find (name).GetComponent<T> ();
	static bool Old (string note) => note.Contains ("Old");
	/// <summary>
	/// Reads the leading digits of the name, e.g. "2000Note(Clone)" gives "2000" and so 2000.
	/// </summary>
	static int Value (GameObject note) => int.Parse (new string (note.name.TakeWhile (char.IsDigit).ToArray ()));

	/// <summary>
	/// Saving at once puts the value in the file before a later Program.Boot reads it.
	/// </summary>
	static void Store (string key, int value) {
		PlayerPrefs.SetInt (key, value);
		PlayerPrefs.Save ();
	}

	/// <summary>
	/// Fresh prefs send the first Play to the tutorial; OK and a second Play then reach the main
	/// scene, so this works whether or not the tutorial was already seen.
	/// </summary>
	static void ToMainMode () {
		Do ("click PlayButton");
		if (Application.loadedLevelName == "infoScreen")
			Do ("click OkButton", "click PlayButton");
		Assert.Equal ("scene", Application.loadedLevelName);
	}

	// Runs frames until a wanted note is well on screen and can be tapped, then taps it; gives up
	// if the round ends first.
	static GameObject TapNote (Func<string, bool> wanted) {
		// Capped at 6000 frames so a note that never comes fails the test instead of hanging it.
		for (int frame = 0; frame < 6000; frame++) {
			// Returns null when the round has ended, so callers passing the result on must expect
			// that.
			if (CloneManager.Instance.isOver)
				return null;
			// A note qualifies only if it is an active pooled clone, its bare name passes the
			// filter, it is between y -15 and 12, and its child's collider is still on; tapped
			// notes turn that collider off, so none is tapped twice.
			foreach (GameObject note in Engine.all.ToArray ())
				if (note.activeInHierarchy && note.name.EndsWith ("(Clone)") && wanted (note.name.Replace ("(Clone)", ""))
					&& note.transform.position.y < 12 && note.transform.position.y > -15
					&& note.transform.GetChild (0).GetComponent<BoxCollider> ().enabled) {
					Program.Tap (note);
					return note;
				}
			Engine.Frame ();
		}
		throw new Exception ("no such note came");
	}

	// Ends the round on an old note, or on misses if none comes first.
	static void Over () {
		// TapNote returns null here if misses end the round first; the 0.8 seconds of game time
		// then pass before the caller checks the popups.
		TapNote (Old);
		Do ("wait 0.8");
	}

	// Runs the frames and counts the untapped notes that reach the bottom and that the scene counts.
	static int Misses (int frames, Func<string, bool> counted) {
		int misses = 0;
		// Holds notes already seen below y -27 so a note lying there for many frames counts once.
		var low = new System.Collections.Generic.HashSet<GameObject> ();
		for (int frame = 0; frame < frames; frame++) {
			// A note leaves the set once deactivated or back above -27, so a reused note can count
			// again on its next fall.
			low.RemoveWhere (n => !n.activeInHierarchy || n.transform.position.y > -27);
			// low.Add is checked before counted, so a note not counted is still added and is never
			// tested again during that pass.
			foreach (GameObject note in Engine.all)
				if (note.activeInHierarchy && note.name.EndsWith ("(Clone)") && note.transform.position.y <= -27
					&& note.transform.GetChild (0).GetComponent<BoxCollider> ().enabled && low.Add (note) && counted (note.name.Replace ("(Clone)", "")))
					misses++;
			Engine.Frame ();
		}
		return misses;
	}

	[Fact]
	public void MenuShowsKeysHighScoreAndSound () {
		// Fresh prefs show three keys and a high score of 0, with a leading space.
		Assert.Equal ("x3", Text ("totalKeyText"));
		Assert.Equal ("3", Text ("keyText"));
		Assert.Equal (" 0", Text ("HighScoreText"));
		// Stored values show only after a reboot reads them.
		Store ("Keys", 1);
		Store ("High", 250);
		Program.Boot ();
		Assert.Equal ("x1", Text ("totalKeyText"));
		Assert.Equal (" 250", Text ("HighScoreText"));
		Do ("click OptionButton");
		Assert.Equal ("SOUND : ON", Text ("SoundTextONOFF"));
	}

	[Fact]
	public void SoundToggleIsKeptAcrossARestart () {
		// Turning sound off changes the label, the sprite and the stored "off", and the reboot
		// then applies volume 0.
		Do ("click OptionButton", "click SoundButton");
		Assert.Equal ("SOUND : OFF", Text ("SoundTextONOFF"));
		Assert.Equal ("SoundOff", Get<SpriteRenderer> ("SoundButton").sprite.name);
		Assert.Equal ("off", PlayerPrefs.GetString ("Sound"));
		Program.Boot ();
		Assert.Equal (0f, AudioListener.volume);
		Do ("click OptionButton");
		Assert.Equal ("SOUND : OFF", Text ("SoundTextONOFF"));
		Do ("click SoundButton");
		Assert.Equal ("on", PlayerPrefs.GetString ("Sound"));
		Assert.Equal (1f, AudioListener.volume);
		Assert.Equal ("SoundOn", Get<SpriteRenderer> ("SoundButton").sprite.name);
	}

	[Fact]
	public void MenuPanelsOpenAndClose () {
		// The modes panel replaces the main panel, while the About popup opens over it.
		Do ("click ModeButton");
		Assert.True (Active ("ModesObject") && !Active ("MainObject"));
		Do ("click BackButton", "click OptionButton");
		Assert.True (Active ("OptionObject") && !Active ("MainObject") && !Active ("ModesObject"));
		Do ("click CloseOptionButton", "click AboutButton");
		Assert.True (Active ("ContactUSPopUp") && Active ("MainObject") && !Active ("OptionObject"));
		Do ("click CloseContactButton");
		Assert.False (Active ("ContactUSPopUp"));
	}

	[Fact]
	public void StoreLinksAndShare () {
		// Store links and the share text are checked by their console lines.
		Do ("click MoreAppButton", "click RateButton", "click ShareButton");
		string said = output.ToString ();
		Assert.Contains ("open url: https://play.google.com/store/apps/dev?id=", said);
		Assert.Contains ("open url: https://play.google.com/store/apps/details?id=com.note.currency", said);
		Assert.Contains ("share: Share with your friends..\nhttps://play.google.com/store/apps/details?id=com.note.currency", said);
	}

	[Fact]
	public void ExitButtonOrBackTwiceQuits () {
		// Exit quits at once; a single escape leaves the game running, and a second one a second
		// later quits.
		Do ("click ExitButton");
		Assert.True (Engine.quit);
		Program.Boot ();
		Do ("key escape");
		Assert.False (Engine.quit);
		Do ("wait 1", "key escape");
		Assert.True (Engine.quit);
	}

	[Fact]
	public void PlayGoesToTheTutorialFirstThenToTheMainMode () {
		// The first Play opens the tutorial with no interstitial; Home and Play again reach the
		// scene behind one.
		Do ("click PlayButton");
		Assert.Equal ("infoScreen", Application.loadedLevelName);
		Assert.DoesNotContain ("interstitial", output.ToString ());
		Do ("click HomeButton", "click PlayButton");
		Assert.Equal ("scene", Application.loadedLevelName);
		Assert.Contains ("interstitial ad shown", output.ToString ());
	}

	[Fact]
	public void ModesLoadBehindAnInterstitial () {
		foreach (string mode in new[] { "50", "100", "2000" }) {
			Program.Boot ();
			// Clearing the captured text makes each ad line come from this mode's load alone.
			output.GetStringBuilder ().Clear ();
			Do ("click ModeButton", "click Mode" + mode + "Button");
			Assert.Equal ("Scene" + mode, Application.loadedLevelName);
			Assert.Contains ("interstitial ad shown", output.ToString ());
		}
	}

	[Fact]
	public void TutorialDemoLoops () {
		Do ("click PlayButton");
		// Opening the tutorial stores "yes", so later Play presses skip it.
		Assert.Equal ("yes", PlayerPrefs.GetString ("firstScreen"));
		// After 4.1 s the second note is hidden and the fading hand sits at pos2; at 5.1 s the
		// hand is gone and the wrong mark is at pos1; by 7.6 s the first note is back above y 17,
		// so the demo loops.
		Do ("wait 4.1");
		Assert.False (Active ("Note2"));
		Assert.Equal (Find ("pos2").transform.position, Find ("HandIndication").transform.position);
		Assert.True (Get<SpriteRenderer> ("HandIndication").color.a < 1);
		Do ("wait 1");
		Assert.False (Active ("HandIndication"));
		Assert.Equal (Find ("pos1").transform.position, Find ("wrong").transform.position);
		Do ("wait 2.5");
		Assert.True (Find ("Note1").transform.position.y > 17);
		Do ("click HomeButton");
		Assert.Equal ("MainScreen1", Application.loadedLevelName);
		// Reopened from the options, OK moves on from the first page to the second.
		Do ("click OptionButton", "click TutorialButton", "click OkButton");
		Assert.True (Active ("tut2") && !Active ("tut1"));
	}

	[Fact]
	public void PracticeScoresAndEndsOnTheThirdWrongTap () {
		Do ("click PlayButton", "click OkButton");
		TextMesh score = Get<TextMesh> ("ScoreText");
		Vector3 home = score.transform.localPosition;
		// A good tap sets the score to the note's value and shakes the text, which is back in
		// place 0.3 s later.
		GameObject good = TapNote (n => !Old (n));
		Assert.Equal (Value (good).ToString (), score.text);
		Assert.NotEqual (home, score.transform.localPosition);
		Do ("wait 0.3");
		Assert.Equal (home, score.transform.localPosition);
		// Each of three old taps shows the wrong animation and game-over clip; the panels stay up
		// until the third.
		for (int wrong = 1; wrong <= 3; wrong++) {
			Assert.True (Active ("ScorePanel") && Active ("CloneParent"));
			TapNote (Old);
			Assert.True (Active ("WrongAnim"));
			Assert.Equal ("GameOver", SoundManager.Instance.extra_audioSource.clip.name);
		}
		Assert.False (Active ("ScorePanel") || Active ("CloneParent") || Active ("GotIt"));
		// GotIt is still hidden at the third wrong tap, so 0.7 s pass before clicking it.
		Do ("wait 0.7", "click GotItButton");
		Assert.Equal ("MainScreen1", Application.loadedLevelName);
	}

	[Fact]
	public void NotesFallBetweenTheAnchorsAndAreReused () {
		Do ("click PlayButton", "click OkButton", "wait 3");
		Transform parent = Find ("CloneParent").transform;
		// After three seconds at least two notes hang under CloneParent, all within x -11.25 to
		// 11.25, the corner anchors' x.
		Assert.True (parent.childCount >= 2);
		for (int i = 0; i < parent.childCount; i++)
			Assert.InRange (parent.GetChild (i).position.x, -11.25f, 11.25f);
		// A tapped note keeps falling with its mesh hidden until the pool deactivates it; it stays
		// under CloneParent and comes back above y 15 with mesh and collider on.
		GameObject note = TapNote (n => !Old (n));
		float y = note.transform.position.y;
		Do ("wait 1");
		Assert.True (note.transform.position.y < y);
		Assert.False (note.transform.GetChild (0).GetComponent<MeshRenderer> ().enabled);
		for (int frame = 0; frame < 12000 && note.activeSelf; frame++)
			Engine.Frame ();
		Assert.Equal (parent, note.transform.parent);
		for (int frame = 0; frame < 12000 && !note.activeSelf; frame++)
			Engine.Frame ();
		Assert.True (note.transform.position.y > 15);
		Assert.True (note.transform.GetChild (0).GetComponent<MeshRenderer> ().enabled);
		Assert.True (note.transform.GetChild (0).GetComponent<BoxCollider> ().enabled);
	}

	[Fact]
	public void MainModeScoresGoodNotesAndEndsOnAnOldOne () {
		ToMainMode ();
		TextMesh score = Get<TextMesh> ("scoreTextUI");
		int total = 0, taps = 0;
		// The score text keeps scale 1 while the total is at most 5000 and changes once it passes.
		while (total <= 5000) {
			Assert.Equal (1f, score.transform.localScale.x);
			GameObject note = TapNote (n => !Old (n));
			total += Value (note);
			taps++;
			Assert.Equal (total.ToString (), score.text);
			Assert.False (note.transform.GetChild (0).GetComponent<BoxCollider> ().enabled);
		}
		Assert.NotEqual (1f, score.transform.localScale.x);
		// Each good tap adds 0.15 to the base speed 8, e.g. 10 taps give 9.5; the three-place
		// precision absorbs float error.
		Assert.Equal (8 + 0.15f * taps, NoteCloneMove.speeder, 3);
		Assert.True (Get<ParticleSystem> ("Particles").isPlaying);
		Assert.Equal ("Collect", SoundManager.Instance.sfx_audioSource.clip.name);
		// Good notes are tapped on the way, so that no miss ends the round first.
		while (!Old (TapNote (n => true).name)) ;
		Assert.True (Active ("wrongAnim"));
		// Tapping an old note resets the speed to 8 and ends the round.
		Assert.Equal (8f, NoteCloneMove.speeder);
		Assert.True (CloneManager.Instance.isOver);
	}

	[Theory]
	[InlineData ("Mode50Button", "50Note", 8f, 0.2f)]
	[InlineData ("Mode100Button", "100Note", 10f, 0.3f)]
	[InlineData ("Mode2000Button", "2000Note", 12f, 0.35f)]
	public void SingleNoteModesScoreOnlyTheirNote (string button, string scoring, float speed, float step) {
		Do ("click ModeButton", "click " + button);
		Assert.Equal (speed, NoteCloneMove.speeder);
		GameObject note = TapNote (n => n == scoring);
		Assert.Equal (Value (note).ToString (), Text ("scoreTextUI"));
		Assert.Equal (speed + step, NoteCloneMove.speeder, 3);
		TapNote (n => n != scoring);
		Assert.True (Active ("wrongAnim"));
		Assert.True (CloneManager.Instance.isOver);
	}

	[Fact]
	public void MissesCountDownAsTheSceneCountsThem () {
		ToMainMode ();
		TextMesh left = Get<TextMesh> ("NoteLeftCounter");
		// The counter starts at 10 and drops per counted miss, e.g. 3 misses show "7".
		int misses = Misses (14 * 60, n => !Old (n));
		Assert.Equal ((10 - misses).ToString (), left.text);
		// Thirty more seconds run it to "0" in red and open the key popup.
		Do ("wait 30");
		Assert.Equal ("0", left.text);
		Assert.Equal (new Color (1, 0, 0, 1), left.color);
		Assert.True (Active ("KeyPopUp"));
		Program.Boot ();
		Do ("click ModeButton", "click Mode50Button");
		// In the 50 mode only missed 50Note notes count.
		misses = Misses (25 * 60, n => n == "50Note");
		Assert.Equal ((10 - misses).ToString (), Text ("NoteLeftCounter"));
	}

	[Fact]
	public void GameOverOffersTheContinuePopup () {
		ToMainMode ();
		Over ();
		// Ending the round shows an interstitial, hides the playfield, and starts a five-second
		// countdown that reads 00:04 after 1.2 s.
		Assert.Contains ("interstitial ad shown", output.ToString ());
		Assert.False (Active ("NE") || Active ("NW") || Active ("CloneParent") || Active ("ScorePanel"));
		Assert.Equal ("GameOver", SoundManager.Instance.extra_audioSource.clip.name);
		Assert.Equal ("00:05", Text ("timerText"));
		Do ("wait 1.2");
		Assert.Equal ("00:04", Text ("timerText"));
		// Leaving the app on this popup neither stops time nor shows the pause panel.
		Do ("pause");
		Assert.Equal (1f, Time.timeScale);
		Assert.False (Active ("GamePaused"));
	}

	[Fact]
	public void ContinueWithAKey () {
		ToMainMode ();
		// Forty seconds without taps end the round on misses; using a key takes 3 down to 2, and
		// the count survives a reboot.
		Do ("wait 40");
		Assert.True (Active ("KeyPopUp"));
		Do ("click UseKeyButton");
		Assert.Equal (2, KeyManager.Instance.totKey);
		Program.Boot ();
		Assert.Equal ("x2", Text ("totalKeyText"));
		ToMainMode ();
		Do ("wait 40", "click UseKeyButton");
		// The second key closes the popup, brings the playfield back and leaves the round running.
		Assert.False (Active ("KeyPopUp"));
		Assert.True (Active ("NE") && Active ("NW") && Active ("CloneParent") && Active ("ScorePanel"));
		// Notes resting on the bottom when play resumes count again at once.
		Assert.InRange (Get<HitNoteOnBottom> ("BottomCollider").countNote, 0, 3);
		Assert.False (CloneManager.Instance.isOver);
	}

	[Fact]
	public void ContinueAfterARewardedVideo () {
		ToMainMode ();
		Over ();
		// A watched video continues the round and keeps all three keys.
		Do ("click WatchAdButton");
		Assert.Contains ("rewarded video ad shown", output.ToString ());
		Assert.False (Active ("KeyPopUp"));
		Assert.True (Active ("CloneParent") && Active ("ScorePanel"));
		Assert.Equal (3, PlayerPrefs.GetInt ("Keys"));
	}

	[Fact]
	public void ResultPopupStoresABeatenHighScore () {
		// A stored best of 1 is beaten by any single good tap.
		Store ("High", 1);
		ToMainMode ();
		string score = Value (TapNote (n => !Old (n))).ToString ();
		Over ();
		Do ("click SkipButton", "wait 0.8");
		Assert.False (Active ("KeyPopUp"));
		Assert.Equal (score, Text ("ScoreText"));
		Assert.Equal (score, Text ("highScoreText"));
		Assert.Equal (score, PlayerPrefs.GetInt ("High").ToString ());
		Assert.True (Get<ParticleSystem> ("highScoreParticle").isPlaying);
	}

	[Fact]
	public void PauseAndResume () {
		ToMainMode ();
		// The pause button stops time, shows the panel and blocking collider, stops the music, and
		// notes stay where they are.
		Do ("wait 2", "click PauseButton");
		Assert.Equal (0f, Time.timeScale);
		Assert.True (Active ("GamePaused") && Active ("collider"));
		Assert.False (SoundManager.Instance.bg_audioSource.isPlaying);
		Vector3 at = Find ("CloneParent").transform.GetChild (0).position;
		Do ("wait 1");
		Assert.Equal (at, Find ("CloneParent").transform.GetChild (0).position);
		// Leaving the app and coming back keeps a pause made with the button.
		Do ("pause", "resume");
		Assert.Equal (0f, Time.timeScale);
		Assert.True (Active ("GamePaused") && Active ("collider"));
		Assert.False (SoundManager.Instance.bg_audioSource.isPlaying);
		Do ("click PauseButton");
		Assert.Equal (1f, Time.timeScale);
		Assert.False (Active ("GamePaused") || Active ("collider"));
		// A pause from leaving the app alone is undone on return, and ResumeButton ends either
		// kind of pause with the music back on.
		Do ("pause");
		Assert.Equal (0f, Time.timeScale);
		Assert.True (Active ("GamePaused"));
		Do ("resume");
		Assert.Equal (1f, Time.timeScale);
		Assert.False (Active ("GamePaused"));
		Do ("pause", "click ResumeButton");
		Assert.Equal (1f, Time.timeScale);
		Assert.True (SoundManager.Instance.bg_audioSource.isPlaying);
		Do ("click PauseButton", "click ResumeButton");
		Assert.Equal (1f, Time.timeScale);
		Assert.False (Active ("GamePaused") || Active ("collider"));
	}

	[Fact]
	public void AfterTheRound () {
		ToMainMode ();
		Over ();
		// With no taps the shared text reports a score of 0.
		Do ("click SkipButton", "wait 0.8", "click ShareButton", "click RateButton");
		Assert.Contains ("share: Share with your friends..\nLet's Grab Cash \nI've Collected  0.", output.ToString ());
		Assert.Contains ("open url: https://play.google.com/store/apps/details?id=com.note.currency", output.ToString ());
		// Replay reloads the scene with the game-over popup gone; Home from pause returns to the
		// menu with time running again.
		Do ("click ReplayButton");
		Assert.Equal ("scene", Application.loadedLevelName);
		Assert.True (Active ("scoreTextUI") && !Active ("GameOverPopUp"));
		Do ("click PauseButton", "click HomeButton");
		Assert.Equal ("MainScreen1", Application.loadedLevelName);
		Assert.Equal (1f, Time.timeScale);
		ToMainMode ();
		Over ();
		Do ("click SkipButton", "wait 0.8", "click HomeButton");
		Assert.Equal ("MainScreen1", Application.loadedLevelName);
	}

	[Fact]
	public void ButtonActsOnlyWhenReleasedOverIt () {
		GameObject button = Find ("ModeButton");
		Vector3 at = Camera.main.WorldToScreenPoint (button.transform.position);
		// A press scales the button to 1.1; a release elsewhere restores it and does nothing, a
		// release over it acts.
		Engine.Press (at);
		Assert.Equal (1.1f, button.transform.localScale.x, 3);
		Engine.Release (new Vector3 (10, 10, 0));
		Assert.Equal (1f, button.transform.localScale.x);
		Assert.False (Active ("ModesObject"));
		Engine.Press (at);
		Engine.Release (at);
		Assert.Equal (1f, button.transform.localScale.x);
		Assert.True (Active ("ModesObject"));
	}

	[Fact]
	public void CornersArePinnedToTheScreen () {
		ToMainMode ();
		// The corner anchors sit at x ±11.25 and y ±20, at z 20.
		Assert.Equal (new Vector3 (11.25f, 20, 20), Find ("NE").transform.position);
		Assert.Equal (new Vector3 (-11.25f, 20, 20), Find ("NW").transform.position);
		Assert.Equal (new Vector3 (11.25f, -20, 20), Find ("SE").transform.position);
		Assert.Equal (new Vector3 (-11.25f, -20, 20), Find ("SW").transform.position);
	}

	[Fact]
	public void SoundChannels () {
		AudioSource background = SoundManager.Instance.bg_audioSource;
		Assert.True (background.isPlaying);
		Assert.Equal ("Background", background.clip.name);
		Do ("click OptionButton");
		// Button sounds use their own channel, and muting sets the listener volume to 0 while the
		// background source keeps playing.
		Assert.True (SoundManager.Instance.button_audioSource.isPlaying);
		Do ("click SoundButton");
		Assert.Equal (0f, AudioListener.volume);
		Assert.True (background.isPlaying);
	}

	[Fact]
	public void ContinueNeedsAKeyOrAReadyAd () {
		Store ("Keys", 0);
		ToMainMode ();
		Over ();
		Assert.True (Active ("KeyPopUp"));
		// With no key, UseKey spends nothing and the popup stays, so the ad or Skip can still end
		// the round.
		Do ("click UseKeyButton");
		Assert.Equal (0, PlayerPrefs.GetInt ("Keys"));
		Assert.False (Active ("CloneParent"));
		// Without a key the popup stays, so the ad or Skip can still end the round.
		Assert.True (Active ("KeyPopUp") && CloneManager.Instance.isOver);
		Program.Boot ();
		ToMainMode ();
		// Clearing the library's private initialized flag leaves no ad ready, so the round ends
		// straight on the game-over popup.
		typeof (Advertisement).GetField ("initialized", BindingFlags.NonPublic | BindingFlags.Static).SetValue (null, false);
		Over ();
		Assert.False (Active ("KeyPopUp"));
		Assert.True (Active ("GameOverPopUp"));
	}

	[Fact]
	public void HighScoreIsStoredWhenThereIsNoneAndKeptWhenNotBeaten () {
		ToMainMode ();
		Over ();
		Do ("click SkipButton", "wait 0.8");
		// The default of -1 shows a 0 score was written when no best existed, without the
		// high-score particles.
		Assert.Equal (0, PlayerPrefs.GetInt ("High", -1));
		Assert.False (Get<ParticleSystem> ("highScoreParticle").isPlaying);
		// A stored 100000 is kept and shown when the new score is lower.
		Store ("High", 100000);
		Do ("click ReplayButton");
		TapNote (n => !Old (n));
		Over ();
		Do ("click SkipButton", "wait 0.8");
		Assert.Equal ("100000", Text ("highScoreText"));
		Assert.Equal (100000, PlayerPrefs.GetInt ("High"));
		Assert.False (Get<ParticleSystem> ("highScoreParticle").isPlaying);
	}
}
