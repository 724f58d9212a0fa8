/*
 * Plays a result sound, found by object name, when its own object is named ClearPanel or
 * FailPanel, and hides StageStartPanel when OnAnimationFinish is called, such as from an animation
 * event.
 */
using UnityEngine;

public class StageStart : MonoBehaviour {

	public GameObject StageStartPanel;

	private void Start () {
		if (this.gameObject.name == "ClearPanel") {
			GameObject SongObject = GameObject.Find ("Sound_ClearGame");
			AudioSource audioSource = SongObject.GetComponent <AudioSource> ();
			audioSource.Play ();
		}
		else if (this.gameObject.name == "FailPanel") {
			GameObject SongObject = GameObject.Find ("Sound_FailGame");
			AudioSource audioSource = SongObject.GetComponent <AudioSource> ();
			audioSource.Play ();
		}
	}

	// Animation Finish
	public void OnAnimationFinish () {
		StageStartPanel.SetActive (false);
	}
}
