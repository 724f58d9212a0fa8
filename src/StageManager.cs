/*
 * Runs in-stage controls: restarts the background song on load, changes scenes for next, retry and
 * stage choice, and slides GamePanel sideways between two map views. SwitchMap flips map, the
 * toggle's sprites and its anchors, then starts MoveMap, which blocks further switches through
 * is_moving_map until the slide ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class StageManager : MonoBehaviour {

	// 지도 - 인벤토리
	public int map = 1;		// 1 = 인벤토리, 2 = 갤러리

	public GameObject GamePanel;
	public UI2DSprite SwitchMapObject;	// 교체할 이미지 오브젝트
	public Sprite NextMapSprite;	// 다음 지도 이미지
	public Sprite PrevMapSprite;	// 이전 지도 이미지

	// 메뉴 판넬
	public GameObject ManuPanel;

	// 현재 스테이지
	public int stage = 1;

	[SerializeField]
	// 현재 지도 이동 중인지
	bool is_moving_map = false;

	void Awake () {
		GameObject SongObject = GameObject.Find ("Song");
		AudioSource audioSource = SongObject.GetComponent <AudioSource> ();
		// Stop before Play makes the song start over each time a stage scene loads.
		audioSource.Stop ();
		audioSource.Play ();
	}

	// 다음 스테이지
	public void OnNextStage () {
		// scene 이동
		SceneManager.LoadScene ("Stage" + (stage + 1));
	}

	// 같은 스테이지 다시
	public void OnRetryStage () {
		// scene 리셋
		SceneManager.LoadScene (SceneManager.GetActiveScene ().name);
	}

	// 메뉴 열기
	public void OnMenuOpen () {
		ManuPanel.SetActive (true);
	}

	// 스테이지 선택 화면으로
	public void OnChoiceStage () {
		SceneManager.LoadScene ("StageChoice");
	}

	// 지도 다음 버튼
	public void NextMap () {
		// Acts only from map 1, so a second press cannot slide back.
		if (map == 1) {
			SwitchMap ();
		}
	}

	// 지도 이전 버튼
	public void PrevMap () {
		if (map == 2) {
			SwitchMap ();
		}
	}

	// 지도 switch
	public void SwitchMap () {

		if (is_moving_map == true) {
			return;
		}

		if (map == 1) {
			map = 2;
			SwitchMapObject.sprite2D = PrevMapSprite;
			this.gameObject.transform.GetChild (4).gameObject.GetComponent <UIButton> ().normalSprite2D = PrevMapSprite;
			// Stages 1 to 10 and 16 slide 940 units left; all other stages slide 600.
			StartCoroutine (MoveMap (-(stage <= 10 || stage == 16 ? 940f : 600f)));
			// Pins the button 72 to 226 px in from the left edge; the else branch pins it 226 to
			// 72 px in from the right edge.
			SwitchMapObject.leftAnchor.absolute = 72;
			SwitchMapObject.leftAnchor.relative = 0f;
			SwitchMapObject.rightAnchor.absolute = 226;
			SwitchMapObject.rightAnchor.relative = 0;
		}
		else {
			map = 1;
			SwitchMapObject.sprite2D = NextMapSprite;
			this.gameObject.transform.GetChild (4).gameObject.GetComponent <UIButton> ().normalSprite2D = NextMapSprite;
			StartCoroutine (MoveMap (0));
			SwitchMapObject.leftAnchor.absolute = -226;
			SwitchMapObject.leftAnchor.relative = 1f;
			SwitchMapObject.rightAnchor.absolute = -72;
			SwitchMapObject.rightAnchor.relative = 1;
		}
	}

	IEnumerator MoveMap (float to) {

		is_moving_map = true;

		float start = GamePanel.transform.localPosition.x;
		float v;
		// Direction sign, e.g. sliding from 0 to -940 gives v = -1.
		if (start < to) {
			v = 1;
		}
		else {
			v = -1;
		}

		while (v == 1 ? GamePanel.transform.localPosition.x < to : GamePanel.transform.localPosition.x > to) {
			// Speed is twice the slide width per second, e.g. 1880 units/s for 940, so each slide
			// takes about half a second.
			GamePanel.transform.localPosition = new Vector3 (GamePanel.transform.localPosition.x + Time.deltaTime * v * (stage <= 10 || stage == 16 ? 940f : 600f) * 2, GamePanel.transform.localPosition.y, GamePanel.transform.localPosition.z);

			yield return null;
		}
		// The last step can overshoot, so the position snaps exactly to the target.
		GamePanel.transform.localPosition = new Vector3 (to, GamePanel.transform.localPosition.y, GamePanel.transform.localPosition.z);

		is_moving_map = false;
	}
}
