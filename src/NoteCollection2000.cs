/*
 * Scores taps in the mode where only 2000 notes count; every other listed note ends the game. Each
 * press raycasts from cam and switches on the hit collider's parent name. A correct hit adds 2000,
 * raises the shared NoteCloneMove.speeder by 0.35 and plays particles and sound. A wrong one hides
 * the note, shows wrongAnim, sets speeder to 10 and calls GameManager.Instance.GameOver.
 */
using UnityEngine;
using DG.Tweening;

public class NoteCollection2000 : MonoBehaviour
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
		// Each correct hit adds 0.35, so ten hits take it from 12 to 15.5.
		NoteCloneMove.speeder = 12f;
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
					
				case "50Note(Clone)":
					WrongCollection ();
					break;
					
				case "100Note(Clone)":
					WrongCollection ();
					break;
					
				case "500NewNote(Clone)":
					WrongCollection ();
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
		NoteCloneMove.speeder += 0.35f;
		score += scoreToAdd;
		ScoreText.text = string.Empty + score;
		hitt.collider.transform.GetComponent<BoxCollider> ().enabled = false;
		hitt.collider.transform.GetComponent<MeshRenderer> ().enabled = false;
		scoreBlinker += scoreToAdd;
		// At 2000 per hit the total goes 2000, 4000, 6000, so every third hit punches the score
		// text, and the 1000 excess is dropped on reset.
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
