using UnityEngine;

/// <summary>
/// The scene's key count, loaded from the stored "Keys" so that GameOver and ContinuePlayGame
/// agree.
/// </summary>
public class KeyManager : MonoBehaviour
{

	public static KeyManager Instance = null;

	public int totKey;

	void Awake () {
		Instance = this;
		totKey = PlayerPrefs.GetInt ("Keys");
	}
}
