/*
 * Each time the object is enabled, it sets full opacity, fades to transparent over one second with
 * DOTween, then deactivates itself, so the next SetActive(true) replays the effect.
 */
using System.Collections;
using UnityEngine;

using DG.Tweening;


public class HandIndication : MonoBehaviour
{

	// Use this for initialization
	void OnEnable(){

		GetComponent<SpriteRenderer>().color = new Color (1, 1, 1, 1);
		GetComponent<SpriteRenderer>().DOColor(new Color (1, 1, 1,0), 1);

		StartCoroutine (call ());
	}


	IEnumerator call(){
		yield return new WaitForSeconds (1);
		this.gameObject.SetActive (false);
	}
}
