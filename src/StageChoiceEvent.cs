/*
 * Handles the stage-select buttons: back to Title, or load the scene named "Stage" plus the
 * selected number.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class StageChoiceEvent : MonoBehaviour {

	public void OnBackButton () {
		SceneManager.LoadScene ("Title");
	}

	public void OnSelectStage () {

		// SelectedStage 0 means nothing chosen, so nothing loads.
		if (this.gameObject.GetComponent <SelectInfo> ().SelectedStage == 0) {
			return;
		}
		SceneManager.LoadScene ("Stage" + this.gameObject.GetComponent <SelectInfo> ().SelectedStage);
	}
}
