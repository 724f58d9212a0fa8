using UnityEngine;

public class Stage9Play : MonoBehaviour {

	// 해당 스테이지 번호 지정
	private static int stage = 9;

	// 기본 오브젝트들
	public GameObject ControlBlocker, ClearPanel, FailPanel;

	// 기타 오브젝트들
	public GameObject Back, Button, CD;

	// Object 관련 정보
	public UIButton ObjectRen;
	public Sprite Object1, Object2;

	// Button 관련 정보
	public UIButton ButtonRen;
	public Sprite Button1, Button2;

	// 오브젝트 클릭
	public void ClickObject () {

		// The sprite doubles as a once-only flag: after Object2 is set, further taps do nothing.
		if (ObjectRen.normalSprite2D == Object2) {
			return;
		}

		ObjectRen.normalSprite2D = Object2;

		Button.SetActive (true);

	}

	// 버튼 클릭
	public void ClickButton () {

		// The Button2 sprite marks that the button was already pressed, so the slide starts only
		// once.
		if (ButtonRen.normalSprite2D == Button2) {
			return;
		}

		ButtonRen.normalSprite2D = Button2;

		// Slides Back vertically from -54.72 to 302 over 2 s. iTween calls BackMove by name with
		// each interpolated value.
		iTween.ValueTo (gameObject, iTween.Hash ("time", 2f, "onUpdate", "BackMove", "from", -54.72f, "to", 302f));

	}

	// 배경 움직임
	public void BackMove (float v) {
		Back.transform.localPosition = new Vector3 (Back.transform.localPosition.x, v, 0);
	}

	// CD 클릭 (스테이지 클리어) - 버튼 연결함수
	public void ClickCD () {
		CD.SetActive (false);
		ClearStage ();
	}

	// ControlBlock 비활성화
	public void CloseControlBlock () {
		ControlBlocker.SetActive (false);
	}
	// 스테이지 클리어
	public void ClearStage () {

		// 저장된 stage보다 높다면 갱신함
		if (PlayerPrefs.GetInt ("clear_stage", 0) < stage) {
			PlayerPrefs.SetInt ("clear_stage", stage);
		}
		ClearPanel.SetActive (true);
	}

	// 스테이지 실패
	public void FailStage () {
		FailPanel.SetActive (true);
	}

}
