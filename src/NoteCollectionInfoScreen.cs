/*
 * Scores taps on the info screen without ever changing NoteCloneMove.speeder after Start or ending
 * the game. Each press raycasts from cam and switches on the hit collider's parent name. Current
 * notes add their value and shake the score text; old notes show WrongAnim and play the game-over
 * clip on the extra source. On the third wrong tap the score panel and the clone parent are
 * hidden, and 0.7 s later GotIt appears; GotIT then loads MainScreen1.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class NoteCollectionInfoScreen : MonoBehaviour {

	public Camera cam;
	public GameObject WrongAnim;
    public GameObject GotIt;
	public ParticleSystem particles;
	public TextMesh ScoreText;
	public AudioClip NoteCollectionClip;
	
	public int score;
	private Ray ray;
	private RaycastHit hitt;
    private int wrongCount;
	// Use this for initialization
	void Start () {
		NoteCloneMove.speeder=8f;
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonDown(0))
		{
			ray=  cam.ScreenPointToRay(Input.mousePosition);
			if(Physics.Raycast(ray, out hitt))
			{
				Debug.Log(hitt.collider.transform.parent.name);
				switch(hitt.collider.transform.parent.name)
				{
				    case "500OldNote(Clone)":
                        WrongCollection();
					break;
				    case "1000OldNote(Clone)":
                        WrongCollection();
					break;
				    case "5Note(Clone)":
                        CorrectCollection(5);
					break;
				    case "10Note(Clone)":
                        CorrectCollection(10);
					break;
				    case "50Note(Clone)":
                        CorrectCollection(50);
					break;
				    case "100Note(Clone)":
                        CorrectCollection(100);
					break;
				    case "500NewNote(Clone)":
                        CorrectCollection(500);
					break;
				    case "2000Note(Clone)":
                        CorrectCollection(2000);
					break;
				}
			}
		}
	}

	void CorrectCollection(int scoreToAdd)
	{
		score+=scoreToAdd;
		ScoreText.text=string.Empty+score;
		hitt.collider.transform.GetComponent<BoxCollider>().enabled=false;
		hitt.collider.transform.GetComponent<MeshRenderer>().enabled=false;

		Vector3 pos=hitt.collider.transform.position;
		particles.Stop();
		particles.transform.localPosition=pos;
		particles.Play();
		ScoreText.transform.DOShakePosition(0.2f,3f,10,10,false,false);
		SoundManager.Instance.PlaySfxSound(NoteCollectionClip);
	}


	void WrongCollection()
	{
		hitt.collider.transform.GetComponent<BoxCollider>().enabled=false;
		hitt.collider.transform.GetComponent<MeshRenderer>().enabled=false;
		Vector3 pos=hitt.collider.transform.position;
		// Forcing z to 20 places WrongAnim at a fixed depth rather than at the note's depth.
		pos.z=20f;
		WrongAnim.transform.localPosition=pos;
		WrongAnim.SetActive(true);
        SoundManager.Instance.PlayExtraSound(GameManager.Instance.GameOverClip);
        wrongCount++;
        // The count starts at zero, so the third wrong tap (count 3) triggers the hand-off, while
        // WrongAnim and the sound still play on every wrong tap.
        if (wrongCount > 2)
        {
            ScoreText.transform.parent.gameObject.SetActive(false);
            CloneManager.Instance.CloneParent.gameObject.SetActive(false);
            StartCoroutine(CallGotIT());
        }
	}

    IEnumerator CallGotIT()
    {
        yield return new WaitForSeconds(0.7f);
        GotIt.SetActive(true);
    }

    public void GotIT()
    {
        SoundManager.Instance.PlayButton();
        // The scene is loaded by name, so MainScreen1 must be in the build settings.
        Application.LoadLevel("MainScreen1");
    }

}
