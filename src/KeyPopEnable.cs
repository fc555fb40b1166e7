/*
 * Each time the object is enabled, counts timerText down from timeSetVal to zero in one-second
 * steps, padding values below 10, e.g. 5 shows 00:05, 00:04, and so on to 00:00.
 */
using UnityEngine;
using System.Collections;

public class KeyPopEnable : MonoBehaviour {

	public TextMesh timerText;

	public int timeSetVal= 5;

	void OnEnable () {
		StartCoroutine (StartTimeCounter());
	}

	IEnumerator StartTimeCounter(){
		timerText.text = "00:" + timeSetVal.ToString ("00");
		yield return new WaitForSeconds (0.2f);
		for(int i= timeSetVal; i>=0;i--)
		{
			if (i >= 10) {
				timerText.text = "00:"  + i;
			}
			else{
				timerText.text = "00:0"  + i;
			}
			yield return new WaitForSeconds (1);
		}
	}
	void OnDisable(){
		StopCoroutine ( "StartTimeCounter");
	}
}
