/*
 * Handles in-game menu actions: show a rewarded ad through unityAdsHelper, return to the
 * StageChoice scene, or close the menu by hiding it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Menu : MonoBehaviour {
    public UnityAdsHelper unityAdsHelper;

    public void OnAds()
    {
        unityAdsHelper.ShowRewardedAd();
    }

    public void StageBack()
    {
        SceneManager.LoadScene("StageChoice");
    }

    public void CloseMenu()
    {
        gameObject.SetActive(false);
    }
}
