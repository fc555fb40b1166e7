/*
 * Drives the main menu: it switches between the main, modes and options panels, opens the tutorial
 * or a game scene, and keeps the key, high-score and sound displays in step with PlayerPrefs and
 * SoundManager. Start seeds the saved key count on first run. Update rereads the keys and the
 * "High" score every frame, so values written by other scenes show up without extra calls.
 */
using UnityEngine;

public class MainScreenScript : MonoBehaviour {



	public GameObject ModesObject;
	public GameObject MainObject ;
	public GameObject OptionObject ;
	public GameObject ContactUSPopUp ;
	public TextMesh SoundTextONOFF;
	public TextMesh HighScoreText;
	public TextMesh keyText;


	public  GameObject SoundButton;
	public Sprite SoundOn;
	public Sprite SoundOff;



	public TextMesh totalKeyText;

	int backCount;
	/// <summary>
	/// Starting key count, written to PlayerPrefs only when no "Keys" entry exists.
	/// </summary>
	public int totKey =3;
	void Start(){
	
		if (!PlayerPrefs.HasKey ("Keys")) {
			PlayerPrefs.SetInt ("Keys", totKey);
			PlayerPrefs.Save ();
		
		} else {
			totKey = PlayerPrefs.GetInt ("Keys");
		
		}
	
		if (SoundManager.Instance.isSound ())
			SoundTextONOFF.text = "SOUND : ON";
		else
			SoundTextONOFF.text = "SOUND : OFF";

		

		if (PlayerPrefs.HasKey ("Keys"))
			keyText.text = "" + PlayerPrefs.GetInt ("Keys");
		
		
	
	}

	void Update(){

		if (PlayerPrefs.HasKey ("Keys"))
			totalKeyText.text = "x" + PlayerPrefs.GetInt ("Keys");
		
		// Shows the saved "High" entry with a leading space, or 0 when there is none.
		HighScoreText.text = " "+PlayerPrefs.GetInt ("High",0);


		// backCount is never reset, so the second Escape press during this screen's life quits,
		// however far apart the presses are.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			backCount++;
			if(backCount==2)
				Application.Quit();
		}

	}

	public void StartGame(){
		SoundManager.Instance.PlayButton ();
		// The tutorial opens until InfoScreen has been shown once, because its OnEnable saves
		// "firstScreen"; after that, an interstitial is requested and the game scene loads.
		if (!PlayerPrefs.HasKey ("firstScreen")) {
			Application.LoadLevel ("infoScreen");
		} else {
			AllInOne._instanse.ShowInterstitial ();
			Application.LoadLevel ("scene");
		}
	}
	public void ModeButtonPressed(){
		SoundManager.Instance.PlayButton ();
		MainObject.SetActive (false);
		ModesObject.SetActive (true);
	}

	public void MoreApp(){
		SoundManager.Instance.PlayButton ();
		Application.OpenURL("https://play.google.com/store/apps/dev?id=0000000000000000000");
	}
	public void RateUS(){
		SoundManager.Instance.PlayButton ();
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.note.currency");
	}
	public void AboutUS(){
		SoundManager.Instance.PlayButton ();
		ContactUSPopUp.SetActive (true);
		Debug.Log ("this is about us....");
	}
	public void CloseContact(){
		SoundManager.Instance.PlayButton ();
		ContactUSPopUp.SetActive (false);

	}

	public void BackFromMode(){
		SoundManager.Instance.PlayButton ();
		MainObject.SetActive (true);
		ModesObject.SetActive (false);
	}

	/// <summary>
	/// The mode scenes load under capitalised names; HitNoteOnBottom lowercases the scene name
	/// before matching them.
	/// </summary>
	public void MoveMode50(){

		AllInOne._instanse.ShowInterstitial ();

		SoundManager.Instance.PlayButton ();
		Application.LoadLevel ("Scene50");
	}

	public void MoveMode100(){

		AllInOne._instanse.ShowInterstitial ();
		SoundManager.Instance.PlayButton ();
		Application.LoadLevel ("Scene100");
	}

	public void MoveMode2000(){

		AllInOne._instanse.ShowInterstitial ();

		SoundManager.Instance.PlayButton ();
		Application.LoadLevel ("Scene2000");
	}

	public void OnExit(){
	
		Application.Quit ();
	}


	public void ShareGame(){
		SoundManager.Instance.PlayButton ();
		AndroidSocialGate.StartShareIntent("Share with your friends..","https://play.google.com/store/apps/details?id=com.note.currency",string.Empty);

	}

	public void OpenTutorial(){
		SoundManager.Instance.PlayButton ();

		Application.LoadLevel ("infoScreen");
	}

	public void SoundAction(){
		// The label and sprite are set after the toggle, from SoundManager's new state.
		SoundManager.Instance.SoundOnOffAction();

			
		if (SoundManager.Instance.isSound ()) {
			SoundTextONOFF.text = "SOUND : ON";
			SoundButton.GetComponent<SpriteRenderer> ().sprite = SoundOn;
		}
		else{
			SoundTextONOFF.text = "SOUND : OFF";
			SoundButton.GetComponent<SpriteRenderer> ().sprite = SoundOff;
		}
			
	}


	public void OpenOption(){		
		
		SoundManager.Instance.PlayButton ();

		MainObject.SetActive (false);
		OptionObject.SetActive (true);

	}

	public void CloseOption(){
		SoundManager.Instance.PlayButton ();
		OptionObject.SetActive (false);
		MainObject.SetActive (true);

	}
}
