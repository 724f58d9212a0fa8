using UnityEngine;

/// <summary>
/// Slides stage 29's game panel one map (600) to the left or right over 0.5s.
/// </summary>
public class Stage29NextMap : MonoBehaviour {

	public GameObject	GamePanel;

	public void NextMap() {
		MoveMap(-600f);
	}

	public void PrevMap() {
		MoveMap(600f);
	}

	void MoveMap(float distance) {
		float x = GamePanel.transform.localPosition.x;
		// iTween calls UpdateStageX by name with each interpolated value.
		iTween.ValueTo(gameObject, iTween.Hash("onUpdate", "UpdateStageX",
			"from", x, "to", x + distance, "time", 0.5f));
	}

	public void UpdateStageX(float v) {
		GamePanel.transform.localPosition
			= new Vector3(v, GamePanel.transform.localPosition.y, GamePanel.transform.localPosition.z);
	}
}
