using UnityEngine;

/// <summary>
/// Clearing stores stage 5 in "clear_stage", which the stage choice screen uses to unlock stage 6.
/// </summary>
public class Stage5Play : MonoBehaviour {

	// 해당 스테이지 번호 지정
	private static int stage = 5;

	// 기본 오브젝트들
	public GameObject ControlBlocker, ClearPanel, FailPanel;

	// 기본 오브젝트
	public GameObject Window1, Window2, Bird1, Bird2, Bird3, Bird4, Bird5, Bird6, Bak, OpenBak, Seed, CD;

	// 기타 오브젝트들(박스)
	public GameObject Box, ItemBox, GetBox;

	// 새 퇴장 완료
	public void FinishBirdExit1 () {
		Bird4.SetActive (false);
		Bird5.SetActive (true);
	}

	// 새 날아가고 알 씨앗 드롭
	public void FinishBirdDrop () {
		Bird5.SetActive (false);
		DropSeed ();
		Bird6.SetActive (true);
	}

	// 윈도우 클릭
	public void ClickWindow1 () {
		Window1.SetActive (false);
		Bird1.SetActive (true);
		Bird2.SetActive (true);
	}

	// 아이템 박스 클릭
	public void ClickBox () {
		Box.SetActive (false);
		ItemBox.SetActive (true);
		GetBox.SetActive (true);
	}

	// 아이템 닫기
	public void CloseGetBox () {
		GetBox.SetActive (false);
	}

	// 박스 클릭
	public void UseBox () {

		// Acts only while Bird2 is showing, so tapping the box again after the swap does nothing.
		if (Bird2.activeSelf == false) {
			return;
		}

		Bird2.SetActive (false);
		Bird3.SetActive (true);
		Bird4.SetActive (true);
	}

	// 씨앗 드롭
	public void DropSeed () {
		Seed.SetActive (true);
	}

	// 씨앗 자라남
	public void GrowSeed () {
		Seed.SetActive (false);
		Bak.SetActive (true);
	}

	// 박 클릭
	public void ClickBak () {
		Bak.SetActive (false);
		OpenBak.SetActive (true);
		CD.SetActive (true);
	}

	// CD 클릭 (스테이지 클리어) - 버튼 연결함수
	public void ClickCD () {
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
			// Replaying an earlier stage never lowers the saved value.
			PlayerPrefs.SetInt ("clear_stage", stage);
		}
		ClearPanel.SetActive (true);
	}

	// 스테이지 실패
	public void FailStage () {
		FailPanel.SetActive (true);
	}

}
