/*
 * Runs the end of a round, continuing, pausing and scene changes from one scene-wide object
 * reached through the static Instance. GameOver hides the play objects and marks CloneManager as
 * over. It then either offers a continue popup or runs the game-over coroutine, which saves the
 * high score in PlayerPrefs and shows the result popup. The continue methods undo the hiding and
 * reset the bottom counter's misses. The pause button and the application focus and pause
 * callbacks share Time.timeScale, GamePaused and the collider object, whose active state marks a
 * pause made with the button.
 */
using System.Collections;
using UnityEngine.Advertisements;
using UnityEngine;


public class GameManager : MonoBehaviour
{

	public GameObject KeyPopUp;
	public GameObject BottomColliderObject;
	public GameObject collider;
	public GameObject NE;
	public GameObject NW;
	public GameObject GamePaused;
	public SpriteRenderer PauseBtnRender;
	public Sprite PlayPausedSprite;

	public Sprite PausedSprite;

	[Space (20)]
	public GameObject GameOverPopUp ;

	[Space (20)]
	public GameObject cloneParent ;

	[Space (20)]
	public TextMesh scoreTextUI ;

	[Space (20)]
	public TextMesh ScoreText;

	[Space (20)]
	public TextMesh highScoreText;
	public ParticleSystem highScoreParticle;
	bool isHighScore ;


	public AudioClip GameOverClip;



	/// <summary>
	/// Only the first instance to wake sets this, but OnDisable clears it for whichever instance is
	/// disabled.
	/// </summary>
	public static GameManager Instance = null; 


	// Use this for initialization
	void Awake () {

		if (Instance == null) {

			Instance = this;
		}
	}

	void OnDisable(){

		Instance = null;
	}





	public void PlayButtonPressed(){

		SoundManager.Instance.PlayButton ();
		Application.LoadLevel(Application.loadedLevel);

	}

	public void HomeButtonPressed(){

		SoundManager.Instance.PlayButton ();
		Application.LoadLevel("MainScreen1");
	}

	public void ShareButtonPressed(){
		Debug.Log ("share click");

		SoundManager.Instance.PlayButton ();

		AndroidSocialGate.StartShareIntent("Share with your friends..","Let's Grab Cash \n" +
			"I've Collected  "+ scoreTextUI.text+". \n"+
			"can you beat me ???\n\n" + "https://play.google.com/store/apps/details?id=com.note.currency",string.Empty);

	}

	public void RateUS(){
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.note.currency");
	}

	public void MoveToHomeScreen(){
	
		Time.timeScale = 1;
		SoundManager.Instance.PlayButton ();
		Application.LoadLevel("Mainscreen1");

	}
		
	public void GameOver(){
	
		AllInOne._instanse.ShowInterstitial ();
		NE.SetActive(false);
		NW.SetActive(false);
	
		scoreTextUI.transform.parent.gameObject.SetActive(false);
		cloneParent.SetActive(false);

		SoundManager.Instance.PlayExtraSound(GameOverClip);

		CloneManager.Instance.isOver=true;
		// The continue popup is offered when the player holds a key or an ad reports ready;
		// otherwise the round goes straight to the score popup.
		if (KeyManager.Instance.totKey > 0 || UnityAdsME.Instance.isAdsReady()) {
			StartCoroutine (ShowKeyPopUp ());
		} else {
			StartCoroutine(GameOverAndCorourtine ());
		}

	}

	/// <summary>
	/// Waits 0.7 s, the same delay the game-over coroutine uses before its popup.
	/// </summary>
	IEnumerator ShowKeyPopUp(){
		yield return new WaitForSeconds (0.7f);
		KeyPopUp.SetActive (true);
	}

	public void ContinuePlayGame(){

		// The gate reads the saved key count, while spending decrements KeyManager.Instance.totKey
		// and saves that, e.g. 2 becomes 1 in both places.
		if (PlayerPrefs.GetInt ("Keys") > 0) {
			CloneManager.Instance.isOver = false;
			KeyPopUp.SetActive (false);
			NE.SetActive (true);
			NW.SetActive (true);
			cloneParent.SetActive (true);
			// Zeroing countNote gives the player the full miss allowance again, because
			// HitNoteOnBottom ends the round when countNote reaches numberOfNoteMiss.
			BottomColliderObject.GetComponent<HitNoteOnBottom> ().countNote = 0;
			scoreTextUI.transform.parent.gameObject.SetActive (true);
			PlayerPrefs.SetInt ("Keys", KeyManager.Instance.totKey -= 1);
			PlayerPrefs.Save ();
		}

	}

	public void ContinuePlayGameWithAds(){
		CloneManager.Instance.isOver = false;
		KeyPopUp.SetActive (false);
		NE.SetActive (true);
		NW.SetActive (true);
		cloneParent.SetActive (true);
		BottomColliderObject.GetComponent<HitNoteOnBottom> ().countNote = 0;
		scoreTextUI.transform.parent.gameObject.SetActive (true);
	}


	public void showAdsButtonPressed(){

		UnityAdsME.Instance.ShowVideoAds ();
	}
	public void DirectlyPopupGameover(){
		StartCoroutine (GameOverAndCorourtine ());
	}

	IEnumerator GameOverAndCorourtine(){
		// The score text is parsed as an int for these comparisons; "High" is written when it does
		// not exist yet or the new score beats it, e.g. stored 40 and score 55 saves 55.
		ScoreText.text = scoreTextUI.text;

		if (!PlayerPrefs.HasKey ("High")) {
			PlayerPrefs.SetInt ("High", int.Parse (ScoreText.text));
			PlayerPrefs.Save ();
			isHighScore = true;
		} else if (int.Parse (ScoreText.text) > PlayerPrefs.GetInt ("High")) {
			PlayerPrefs.SetInt ("High", int.Parse (ScoreText.text));
			PlayerPrefs.Save ();
			isHighScore = true;
		}
		highScoreText.text = PlayerPrefs.GetInt ("High", 0).ToString ();
		yield return new WaitForSeconds (0.7f);

		GameOverPopUp.SetActive (true);
		// The particle plays only for a new high score above zero, so a first round scoring 0
		// saves 0 with no effect.
		if (isHighScore && int.Parse (ScoreText.text) != 0) {
			highScoreParticle.Play ();
		}


		yield return new WaitForSeconds (1.5f);
	}

	public void OnPauseButton(){
		SoundManager.Instance.PlayButton ();
		// A timeScale of 0 means paused, so one button both pauses and resumes. The collider is
		// switched on with the pause screen so OnApplicationFocus can tell a button pause from an
		// app pause.
		if (Time.timeScale == 0) {
			Time.timeScale = 1;

			SoundManager.Instance.bg_audioSource.Play ();
			collider.SetActive (false);
			GamePaused.SetActive (false);
			Debug.Log ("0 time");
		} else {
			Time.timeScale = 0;
			Debug.Log ("1 time");
			SoundManager.Instance.bg_audioSource.Pause ();
			collider.SetActive (true);

			GamePaused.SetActive (true);

		}
	}

	/// <summary>
	/// Resumes play when focus comes back, unless the round is over or the player paused with the
	/// pause button.
	/// </summary>
	void OnApplicationFocus(bool hasFocus){
		if (hasFocus && !CloneManager.Instance.isOver && !collider.activeSelf) {
			GamePaused.SetActive (false);
			SoundManager.Instance.bg_audioSource.Play ();
			Time.timeScale = 1;
		}

	}

	/// <summary>
	/// Freezes play and shows the pause screen when the app is paused, unless the round is over.
	/// </summary>
	void OnApplicationPause(bool pauseStatus){
		if (pauseStatus && !CloneManager.Instance.isOver) {
			GamePaused.SetActive (true);
			NE.SetActive (true);
			Time.timeScale = 0;
			SoundManager.Instance.bg_audioSource.Pause ();
		}
	}

	/// <summary>
	/// Resumes like the focus handler but also switches off the collider, so it ends a button pause
	/// too.
	/// </summary>
	public void CallThisWithoutPause(){
		GamePaused.SetActive (false);
		collider.SetActive (false);
		SoundManager.Instance.bg_audioSource.Play ();
		Time.timeScale = 1;
	}

}
