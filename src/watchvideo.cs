using UnityEngine;
using UnityEngine.Advertisements;
using DancingEngine;

public class watchvideo : MonoBehaviour {

	/// <summary>
	/// Shows a rewarded video; a finished one skips the failed level.
	/// </summary>
	public void watchVideo()
	{
		if (Advertisement.IsReady("rewardedVideo"))
		{
			ShowOptions options = new ShowOptions();
			options.resultCallback = HandleShowResult;
			Advertisement.Show("rewardedVideo", options);
		}
		else GetComponent<GameManager>().skipVideoNotWatched();
	}

	private void HandleShowResult(ShowResult result)
	{
		if (result == ShowResult.Finished) GetComponent<GameManager>().skipVideoWatched();
		else GetComponent<GameManager>().skipVideoNotWatched();
	}
}
