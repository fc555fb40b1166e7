using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Rewarded video through Unity Ads; a video watched to the end continues the round. Kept across
/// scenes like SoundManager.
/// </summary>
public class UnityAdsME : MonoBehaviour
{

	public static UnityAdsME Instance = null;

	string gameId = "0000000";
	string placementId = "rewardedVideo";

	void Awake () {
		if (Instance == null) {
			Instance = this;
		} else if (Instance != this) {
			Destroy (gameObject);
		}

		DontDestroyOnLoad (gameObject);
	}

	void Start () {
		Advertisement.Initialize (gameId);
	}

	public bool isAdsReady () {
		return Advertisement.IsReady (placementId);
	}

	public void ShowVideoAds () {
		ShowOptions options = new ShowOptions ();
		options.resultCallback = HandleShowResult;
		Advertisement.Show (placementId, options);
	}

	void HandleShowResult (ShowResult result) {
		if (result == ShowResult.Finished) {
			GameManager.Instance.ContinuePlayGameWithAds ();
		}
	}
}
