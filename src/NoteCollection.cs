/*
 * Scores taps in the mode where every current note counts and old notes end the game. Each press
 * raycasts from cam, and the hit collider's parent name picks the case. Correct hits add the
 * note's value and raise the shared NoteCloneMove.speeder; wrong ones reset speeder and call
 * GameManager.Instance.GameOver.
 */
using UnityEngine;
using DG.Tweening;

public class NoteCollection : MonoBehaviour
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
		// Each correct hit adds 0.15, so 20 hits bring it to 11; a wrong hit resets it to 8.
		NoteCloneMove.speeder = 8f;
	}

	void Update ()
	{
		if (Input.GetMouseButtonDown (0)) {
			ray = cam.ScreenPointToRay (Input.mousePosition);
			if (Physics.Raycast (ray, out hitt)) {
				Debug.Log (hitt.collider.transform.name);
				switch (hitt.collider.transform.parent.name) {
				case "500OldNote(Clone)":
					WrongCollection ();
					break;

				case "1000OldNote(Clone)":
					WrongCollection ();
					break;

				case "5Note(Clone)":
					CorrectCollection (5);
					break;

				case "10Note(Clone)":
					CorrectCollection (10);
					break;

				case "50Note(Clone)":
					CorrectCollection (50);
					break;

				case "100Note(Clone)":
					CorrectCollection (100);
					break;

				case "500NewNote(Clone)":
					CorrectCollection (500);
					break;

				case "2000Note(Clone)":
					CorrectCollection (2000);
					break;

				}
			}
		}
	}

	void CorrectCollection (int scoreToAdd)
	{
		NoteCloneMove.speeder += 0.15f;
		score += scoreToAdd;
		ScoreText.text = string.Empty + score;
		// Hiding the note and disabling its collider keeps later rays from scoring it twice.
		hitt.collider.transform.GetComponent<BoxCollider> ().enabled = false;
		hitt.collider.transform.GetComponent<MeshRenderer> ().enabled = false;
		scoreBlinker += scoreToAdd;
		// With 500-point notes the eleventh hit reaches 5500, punches the score text and resets to
		// 0, dropping the excess.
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
		NoteCloneMove.speeder = 8f;
		Vector3 pos = hitt.collider.transform.position;
		wrongAnim.transform.localPosition = pos;
		wrongAnim.SetActive (true);
        GameManager.Instance.GameOver();
	}

}
