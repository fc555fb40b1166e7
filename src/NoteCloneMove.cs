/*
 * Moves a note from where it was enabled down to y -35 at z 30 while drifting its rotation, then
 * passes the object to CloneManager once it arrives.
 */
using UnityEngine;

public class NoteCloneMove : MonoBehaviour {
	public float speed;
	Vector3 rotationVec;
	Vector3 positionVec;

	public static float speeder =12;


	public static int totalLeftNote=0;

	void OnEnable(){
		positionVec = new Vector3 (this.transform.position.x,-35,30);
	}
	void Update () {


		// Random.Range(60,60) returns 60, so a new rotation target is picked every 60th frame.
		if (Time.frameCount % Random.Range (60,60) == 0) {
			rotationVec = new Vector3 (Random.Range (-180f,200f),0,Random.Range (-20f, 20f));
			speed = Random.Range (0.2f, 0.5f);
		}
		// With speeder at 12, this is 7.2 units per second.
		this.transform.position = Vector3.MoveTowards (this.transform.position, positionVec, Time.deltaTime * speeder*0.6f);

		this.transform.eulerAngles = Vector3.Lerp (this.transform.eulerAngles, rotationVec, Time.deltaTime * speeder*0.01f);

		if (this.transform.position.y <= -35) {
			// Only visible notes with these two names add to the shared static totalLeftNote.
			if (this.transform.GetChild (0).GetComponent<MeshRenderer> ().enabled){
				switch (this.transform.name) {
				case "500NewNote(Clone)":
					totalLeftNote++;
					break;
				case "2000Note(Clone)":
					totalLeftNote++;
					break;
				}
			}
			CloneManager.Instance.AddToList (this.gameObject);
		}
	}
}
