using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Shows a rewarded ad from the in-stage menu. The reward is the stage's hint panel.
/// </summary>
public class UnityAdsHelper : MonoBehaviour {
    public GameObject HintPanel;

    public void ShowRewardedAd()
    {
        ShowOptions options = new ShowOptions();
        options.resultCallback = HandleShowResult;
        Advertisement.Show("rewardedVideo", options);
    }

    // Only an ad watched to the end earns the hint; a skipped or failed one gives nothing.
    void HandleShowResult(ShowResult result)
    {
        if (result == ShowResult.Finished)
        {
            HintPanel.SetActive(true);
        }
    }
}
