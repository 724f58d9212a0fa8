using UnityEngine;

/// <summary>
/// SelectedStage 0 means nothing is picked. Stages above MaxStage are locked.
/// </summary>
public class SelectInfo : MonoBehaviour {

	// 선택된 스테이지
	public int SelectedStage;

	// 최대 스테이지 수
	public int MaxStage = 1;

}
