/*
 * Handles title screen buttons: starting the stage choice scene, showing or hiding the settings
 * panel, and opening two external web pages.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TitleEvents : MonoBehaviour {

	public GameObject SettingPanel;
	AudioSource audioSource;

	private void Awake () {
		GameObject SongObject = GameObject.Find ("Song");
		audioSource = SongObject.GetComponent <AudioSource> ();
		// Applies the saved music volume, or 0.5 when none is stored, so the title plays at the
		// level set in settings.
		audioSource.volume = PlayerPrefs.GetFloat ("bgm_volume", 0.5f);
	}

	public void OnGameStartButton () {
		SceneManager.LoadScene ("StageChoice");
	}

	public void OnSettingButton () {
		SettingPanel.SetActive (true);
	}

	public void CloseSettingPanel () {
		SettingPanel.SetActive (false);
	}

	public void OnTwitterButton () {
		Application.OpenURL ("https://twitter.com/example_studio");
	}

	public void OnMoreAppsButton () {
		Application.OpenURL ("https://play.google.com/store/apps/dev?id=YOUR_DEVELOPER_ID");
	}
}
