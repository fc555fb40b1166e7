/*
 * Scores taps in the mode where only 50 notes count; every other listed note ends the game. Each
 * press raycasts from cam and switches on the hit collider's parent name. A correct hit adds 50,
 * raises the shared NoteCloneMove.speeder by 0.2 and plays particles and sound. A wrong one hides
 * the note, shows wrongAnim, resets speeder to 8 and calls GameManager.Instance.GameOver.
 */
using UnityEngine;
using DG.Tweening;

public class NoteCollection50 : MonoBehaviour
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
		// Each correct hit adds 0.2, so ten hits take it to 10.
		NoteCloneMove.speeder = 8f;
	}
	
	void Update ()
	{
		if (Input.GetMouseButtonDown (0)) {
			ray = cam.ScreenPointToRay (Input.mousePosition);
			if (Physics.Raycast (ray, out hitt)) {
				Debug.Log (hitt.collider.transform.parent.name);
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
					
				case "100Note(Clone)":
					WrongCollection ();
					break;
					
				case "500NewNote(Clone)":
					WrongCollection ();
					break;
					
				case "2000Note(Clone)":
					WrongCollection ();
					break;
				// The correct case sits last, but the order of string cases has no effect, since
				// each matches one exact name.
				case "50Note(Clone)":
					CorrectCollection (50);
					break;
				}
			}
		}
	}
	
	void CorrectCollection (int scoreToAdd)
	{
		NoteCloneMove.speeder += 0.2f;
		score += scoreToAdd;
		ScoreText.text = string.Empty + score;
		hitt.collider.transform.GetComponent<BoxCollider> ().enabled = false;
		hitt.collider.transform.GetComponent<MeshRenderer> ().enabled = false;
		scoreBlinker += scoreToAdd;
		// At 50 per hit, the 101st hit (5050) is the first past 5000 and punches the score text.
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
		NoteCloneMove.speeder = 8f;
        GameManager.Instance.GameOver();
	}

}
