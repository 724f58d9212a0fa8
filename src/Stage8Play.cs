using UnityEngine;

public class Stage8Play : MonoBehaviour {

	// 해당 스테이지 번호 지정
	private static int stage = 8;

	// 기본 오브젝트들
	public GameObject ControlBlocker, ClearPanel, FailPanel;

	// 기타 오브젝트들
	public GameObject Blanket_Y, Blanket_N, CD, Guitar, OpenGuitar, Hero1, Hero2, Rocker, Mother;
	public TweenRotation RockerHeadTween;

	// 이불 클릭
	public void ClickBlanket () {
		Blanket_N.SetActive (false);
		Blanket_Y.SetActive (true);
	}

	// CD 클릭 (스테이지 클리어) - 버튼 연결함수
	public void ClickCD () {
		CD.SetActive (false);
		ClearStage ();
	}

	// 기타 클릭
	public void ClickGuitar () {
		Guitar.SetActive (false);
		OpenGuitar.SetActive (true);
		Hero1.SetActive (true);
	}

	// Hero2로 변경
	public void SwitchHero () {
		Hero1.SetActive (false);
		Hero2.SetActive (true);
		Rocker.SetActive (true);
	}

	// Mother 등장
	public void OnMother () {
		Rocker.SetActive (false);
		// Mother가 전체화면 가림
		Mother.SetActive (true);
	}

	// Mother 등장 완료 (스테이지 실패)
	public void FinishMother () {
		ControlBlocker.SetActive (false);
		Mother.SetActive (false);
		FailStage ();
	}

	// Rocker 클릭
	public void ClickRocker () {
		// Each tap shortens the rocker head tween by 0.1 s until it reaches 0.1 s or less. The tap
		// after that shows the CD.
		if (RockerHeadTween.duration <= 0.1f) {
			CD.SetActive (true);
		} else {
			RockerHeadTween.duration -= 0.1f;
		}
	}

	// Hero2 Animation 완료
	public void FinishRocker () {
		Hero2.SetActive (false);
		Rocker.SetActive (false);

		// CD가 이미 나타났거나 스테이지를 클리어했다면
		if (CD.activeSelf == true || ClearPanel.activeSelf) {
			return;
		}

		// Input stays blocked while the mother covers the screen. FinishMother lifts the block
		// before showing the fail panel.
		ControlBlocker.SetActive (true);
		OnMother ();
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
