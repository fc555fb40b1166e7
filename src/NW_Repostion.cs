/*
 * Waits until the end of the first frame, then snaps this object to the camera's top-left viewport
 * corner, offset in z by zPos.
 */
using UnityEngine;
using System.Collections;

public class NW_Repostion : MonoBehaviour {

	public Camera cam;
	public float zPos;
	IEnumerator Start () {
		
		yield return new WaitForEndOfFrame();
		transform.position=cam.ViewportToWorldPoint(new Vector3(0,1,0));
		transform.position+=new Vector3(0f,0f,zPos);
	}

}
