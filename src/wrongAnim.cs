/*
 * On every enable, fades the sprite from opaque white to transparent over 0.5 s, then deactivates
 * the object at 0.52 s, after the fade ends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class wrongAnim : MonoBehaviour {
	void OnEnable()
	{
		GetComponent<SpriteRenderer>().color=new Color(1f,1f,1f,1f);
		GetComponent<SpriteRenderer>().DOColor(new Color(1f,1f,1f,0f),0.5f);
		StartCoroutine(call());
	}
	IEnumerator call()
	{
		yield return new WaitForSeconds(0.52f);
		gameObject.SetActive(false);
	}
}
