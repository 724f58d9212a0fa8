/*
 * Keeps the music volume in step with a settings slider, saving each change to PlayerPrefs under
 * bgm_volume.
 */
using UnityEngine;

public class UpdateSettingInfo : MonoBehaviour {

	private UISlider uISlider;
	AudioSource audioSource;
	float prev_volume;

	void Awake () {

		uISlider = this.gameObject.GetComponent <UISlider> ();

		uISlider.value = PlayerPrefs.GetFloat ("bgm_volume", 0.5f);


		GameObject SongObject = GameObject.Find ("Song");
		audioSource = SongObject.GetComponent <AudioSource> ();
	}

	void Update () {

		// prev_volume starts at 0, so the first Update saves the loaded value once unless it is 0;
		// later frames skip until the slider moves.
		if (prev_volume == uISlider.value) {
			return;
		}

		PlayerPrefs.SetFloat ("bgm_volume", uISlider.value);
		prev_volume = uISlider.value;
		audioSource.volume = PlayerPrefs.GetFloat ("bgm_volume", 0.5f);
	}
}
