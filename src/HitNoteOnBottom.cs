/*
 * Counts notes that reach the bottom trigger, shows how many misses remain, and calls
 * GameManager.GameOver once the allowance is used up. Which notes count depends on the loaded
 * scene.
 */
using System;
using UnityEngine;


public class HitNoteOnBottom : MonoBehaviour
{

	/// <summary>
	/// GameManager's continue methods set this back to 0.
	/// </summary>
	public int countNote = 0;

	public TextMesh NoteLeftCounter;

	public int numberOfNoteMiss = 10;

	void OnTriggerEnter(Collider Col){
	
		// "scene" is compared as is; the other scene names are lowercased first, so "Scene50"
		// loaded from the menu matches "scene50".
		if (Application.loadedLevelName.Equals ("scene")) {

			// In the main scene every note counts except the two named old notes; each other scene
			// counts only its own note.
			if (!Col.transform.parent.name.Equals("1000OldNote(Clone)") && !Col.transform.parent.name.Equals("500OldNote(Clone)"))
			    countNote++;

			// With the default 10, the counter turns red once 3 or fewer misses remain, that is at
			// the seventh counted note, and the tenth ends the round.
			if (numberOfNoteMiss - countNote <= 3) {
				NoteLeftCounter.color = new Color (1, 0, 0, 1);
			} 
			NoteLeftCounter.text = "" +(numberOfNoteMiss  - countNote);

			if (countNote >= numberOfNoteMiss ) {
				NoteLeftCounter.text = "0";

				GameManager.Instance.GameOver ();
			}
		}

		Debug.Log (Application.loadedLevelName);
		if (Application.loadedLevelName.ToLower ().Equals ("scene50")) {
			if (Col.transform.parent.name.Equals("50Note(Clone)"))
				countNote++;

			if (numberOfNoteMiss - countNote <= 3) {
				NoteLeftCounter.color = new Color (1, 0, 0, 1);
			} 
			NoteLeftCounter.text = "" +(numberOfNoteMiss  - countNote);
			Debug.Log("in count");
			if (countNote >= numberOfNoteMiss ) {
				NoteLeftCounter.text = "0";

				GameManager.Instance.GameOver ();
			}
		}

		if (Application.loadedLevelName.ToLower ().Equals ("scene100")) {
			if (Col.transform.parent.name.Equals("100Note(Clone)"))
				countNote++;

			if (numberOfNoteMiss - countNote <=3) {
				NoteLeftCounter.color = new Color (1, 0, 0, 1);
			} 
			NoteLeftCounter.text = "" +(numberOfNoteMiss  - countNote);

			if (countNote >= numberOfNoteMiss ) {
				NoteLeftCounter.text = "0";

				GameManager.Instance.GameOver ();
			}
		}


		if (Application.loadedLevelName.ToLower ().Equals ("scene2000")) {
			if (Col.transform.parent.name.Equals("2000Note(Clone)"))
				countNote++;

			if (numberOfNoteMiss - countNote <= 3) {
				NoteLeftCounter.color = new Color (1, 0, 0, 1);
			} 
			NoteLeftCounter.text = "" +(numberOfNoteMiss  - countNote);

			if (countNote >= numberOfNoteMiss ) {
				NoteLeftCounter.text = "0";

				GameManager.Instance.GameOver ();
			}
		}
	}
}
