/*
 * Scores taps in the mode where only 100 notes count; any other listed note, new or old, ends the
 * game. Each press raycasts from cam and switches on the hit collider's parent name. A correct hit
 * adds 100, raises the shared NoteCloneMove.speeder by 0.3 and plays particles and sound. A wrong
 * one hides the note, shows wrongAnim, resets speeder to 10 and calls
 * GameManager.Instance.GameOver.
 */
using UnityEngine;
using DG.Tweening;

public class NoteCollection100 : MonoBehaviour
{

	public Camera cam;
	public TextMesh ScoreText;
	public AudioClip NoteCollectionClip;

	public int score;
	public GameObject wrongAnim;
	public ParticleSystem particles;

	private Ray ray;
	private RaycastHit hitt;

	private int scoreBlinker;
	// Use this for initialization
	void Start ()
	{
		NoteCloneMove.speeder = 10f;
	}

	void Update ()
	{
		if (Input.GetMouseButtonDown (0)) {
			ray = cam.ScreenPointToRay (Input.mousePosition);
			if (Physics.Raycast (ray, out hitt)) {
				Debug.Log (hitt.collider.transform.parent.name);
				// A parent name not listed here leaves the tap with no effect.
				switch (hitt.collider.transform.parent.name) {
				case "500OldNote(Clone)":
					WrongCollection ();
					break;

				case "1000OldNote(Clone)":
					WrongCollection ();
					break;

				case "5Note(Clone)":
					WrongCollection ();
					break;

				case "10Note(Clone)":
					WrongCollection ();
					break;

				case "50Note(Clone)":
					WrongCollection ();
					break;

				case "100Note(Clone)":
					CorrectCollection (100);
					break;

				case "500NewNote(Clone)":
					WrongCollection ();
					break;

				case "2000Note(Clone)":
					WrongCollection ();
					break;

				}
			}
		}
	}

	void CorrectCollection (int scoreToAdd)
	{
		NoteCloneMove.speeder += 0.3f;
		score += scoreToAdd;
		ScoreText.text = string.Empty + score;
		hitt.collider.transform.GetComponent<BoxCollider> ().enabled = false;
		hitt.collider.transform.GetComponent<MeshRenderer> ().enabled = false;
		scoreBlinker += scoreToAdd;
		// Only 100-point hits add here, so the 51st hit (5100) is the first past 5000 and triggers
		// the punch.
		if (scoreBlinker > 5000) {
			scoreBlinker = 0;
			ScoreText.transform.DOPunchScale (Vector3.one * 0.1f, 4, 5, 1f);
		}

		Vector3 pos = hitt.collider.transform.position;
		particles.Stop ();
		particles.transform.localPosition = pos;
		particles.Play ();
		SoundManager.Instance.PlaySfxSound (NoteCollectionClip);
	}


	void WrongCollection ()
	{
		hitt.collider.transform.GetComponent<BoxCollider> ().enabled = false;
		hitt.collider.transform.GetComponent<MeshRenderer> ().enabled = false;
		Vector3 pos = hitt.collider.transform.position;
		wrongAnim.transform.localPosition = pos;
		wrongAnim.SetActive (true);
		NoteCloneMove.speeder=10f;
        GameManager.Instance.GameOver();
	}

}
