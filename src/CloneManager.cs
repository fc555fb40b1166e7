using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Spawns a random note every second between the NW and NE anchors while the round is not over,
/// and reuses the notes handed back through AddToList.
/// </summary>
public class CloneManager : MonoBehaviour
{

	public static CloneManager Instance = null;

	public bool isOver;
	public Transform CloneParent;
	public GameObject[] Notes;
	public GameObject NW;
	public GameObject NE;

	List<GameObject> pool = new List<GameObject> ();

	void Awake () {
		Instance = this;
	}

	IEnumerator Start () {
		while (true) {
			yield return new WaitForSeconds (1);
			if (!isOver) {
				SpawnNote ();
			}
		}
	}

	void SpawnNote () {
		GameObject prefab = Notes [Random.Range (0, Notes.Length)];
		GameObject note = pool.Find (n => n.name == prefab.name + "(Clone)");
		if (note != null) {
			pool.Remove (note);
			note.transform.GetChild (0).GetComponent<BoxCollider> ().enabled = true;
			note.transform.GetChild (0).GetComponent<MeshRenderer> ().enabled = true;
		} else {
			note = Instantiate (prefab);
			note.transform.parent = CloneParent;
		}
		// Positioned before it is activated, so NoteCloneMove.OnEnable falls from this x.
		note.transform.position = new Vector3 (Random.Range (NW.transform.position.x, NE.transform.position.x), NW.transform.position.y, NW.transform.position.z);
		note.SetActive (true);
	}

	public void AddToList (GameObject note) {
		note.SetActive (false);
		pool.Add (note);
	}
}
