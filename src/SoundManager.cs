/*
 * Keeps one audio manager alive across scene loads, reached through the static Instance, with
 * separate AudioSources for music, effects, extra clips and buttons. The PlayerPrefs key Sound
 * holds on or off and sets the global AudioListener volume.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
	public static SoundManager Instance=null;
	public AudioSource bg_audioSource;
	public AudioSource sfx_audioSource;
	public AudioSource extra_audioSource;
	public AudioSource button_audioSource;
	void Awake(){

		// The first instance to wake becomes Instance; any later copy destroys its own game
		// object.
		if (Instance == null) {
			Instance = this;
		} else if (Instance != this) {
			Destroy (gameObject);
		}

		DontDestroyOnLoad (gameObject);
	
	}
	// Use this for initialization
	void Start ()
	{

		if (PlayerPrefs.HasKey ("Sound")) {

			if (PlayerPrefs.GetString ("Sound").Equals ("on")) {
				
				AudioListener.volume = 1;
			} else {
				AudioListener.volume = 0;

			}

		} else {
			// On first run the key is written as on, and the volume is left unchanged.
			PlayerPrefs.SetString ("Sound", "on");
			PlayerPrefs.Save ();

		}
		
		bg_audioSource.Play();
		
	}

	public void SoundOnOffAction ()
	{

		if (PlayerPrefs.GetString ("Sound").Equals ("on")) {
			PlayerPrefs.SetString ("Sound", "off");
			AudioListener.volume = 0;
			
			PlayerPrefs.Save ();
		} else {
			PlayerPrefs.SetString ("Sound", "on");
			AudioListener.volume = 1;
			
			PlayerPrefs.Save ();
		}

	}

	public bool isSound ()
	{
		if (PlayerPrefs.GetString ("Sound").Equals ("on")) {
			return true;
		} else {
			return false;
		}
	}
	
	public void PlayButton(){

		button_audioSource.Stop();
		button_audioSource.Play();
	}
	public void PlaySfxSound(AudioClip _clip){

		// Stopping first lets a new clip cut off the previous one, since each source plays one
		// clip at a time.
		sfx_audioSource.Stop();
		sfx_audioSource.clip=_clip;
		sfx_audioSource.Play();
	}
	public void PlayExtraSound(AudioClip _clip){

		extra_audioSource.Stop();
		extra_audioSource.clip=_clip;
		extra_audioSource.Play();
	}
	public void PlayBgClip(AudioClip _clip){
		
		bg_audioSource.Stop();
		bg_audioSource.clip=_clip;
		bg_audioSource.Play();
	}
}
