/*
 * Plays a looping tutorial in which four notes fall to fixed targets, two ending on a hand mark
 * and two on a wrong mark, and offers buttons to leave. OnEnable stores the notes' starting
 * positions and saves the "firstScreen" flag that MainScreenScript.StartGame checks. Start, a
 * coroutine that runs after OnEnable, resets and animates the notes and then restarts itself.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class InfoScreen : MonoBehaviour
{

	public Transform Note1;
	public Transform Note2;
	public Transform Note3;
	public Transform Note4;
	public Transform pos1;
	public Transform pos2;
	public Transform pos3;
	public Transform pos4;

	Vector3 startPosNote1;
	Vector3 startPosNote2;
	Vector3 startPosNote3;
	Vector3 startPosNote4;
	public GameObject HandIndication;
	public GameObject wrong;

	public GameObject tut1 ;
	public GameObject tut2 ;

	void OnEnable(){
	
		PlayerPrefs.SetString ("firstScreen", "yes");
		PlayerPrefs.Save ();


		startPosNote1 = Note1.position;
		startPosNote2 = Note2.position;
		startPosNote3 = Note3.position;
		startPosNote4 = Note4.position;
	}

	IEnumerator Start(){

		Note1.position = startPosNote1;
		Note2.position = startPosNote2;
		Note3.position = startPosNote3;
		Note4.position = startPosNote4;
		Note1.gameObject.SetActive (true);
		Note2.gameObject.SetActive (true);
			Note3.gameObject.SetActive (true);
			Note4.gameObject.SetActive (true);


		// Tweens take 5, 4, 6 and 7 seconds for notes 1 to 4. The hand object hides itself a
		// second after each activation, so notes 2 and 3, two seconds apart, can each show it.
		Note1.DOMove (pos1.position, 5).OnComplete (
			() => {

				wrong.transform.position = pos1.position;
				Note1.gameObject.SetActive(false);
				wrong.SetActive(true);
			});

		Note2.DOMove (pos2.position, 4).OnComplete (
			() => {
				HandIndication.transform.position = pos2.position;
				Note2.gameObject.SetActive(false);


HandIndication.SetActive(true);
			});
		Note3.DOMove (pos3.position, 6).OnComplete (
			() => {
				HandIndication.transform.position = pos3.position;
				Note3.gameObject.SetActive(false);

				HandIndication.SetActive(true);
			});	
	
		Note4.DOMove (pos4.position, 7).OnComplete (
			() => {
				wrong.transform.position = pos4.position;
				Note4.gameObject.SetActive(false);
				wrong.SetActive(true);
			});

		// 7.5 seconds outlasts the longest tween by half a second before the notes are reset and
		// the cycle starts again.
		yield return new WaitForSeconds (7.5f);
		StartCoroutine(Start());
	}

	public void HomeScreen(){
		SoundManager.Instance.PlayButton ();
		Application.LoadLevel ("MainScreen1");
	}

	public void OkScreen(){
	
		SoundManager.Instance.PlayButton ();
		tut1.SetActive (false);
		tut2.SetActive (true);
	}

	public void PlayScreen(){
		SoundManager.Instance.PlayButton ();
		Application.LoadLevel ("scene");
	}

}
