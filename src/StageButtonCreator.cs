/*
 * Builds the stage-selection grid on wake: it stores the highest unlocked stage (cleared stage
 * plus one) on the sibling SelectInfo, then spawns thirty numbered buttons under Panel.
 */
using UnityEngine;

public class StageButtonCreator : MonoBehaviour {

	public GameObject StageButton;
	public GameObject Panel;

	private void Awake () {

		this.gameObject.GetComponent <SelectInfo> ().MaxStage = PlayerPrefs.GetInt ("clear_stage", 0) + 1;

		GameObject newStageButton;
		int nowStage = 0;
		// Row i, column j becomes stage 5*i+j+1; x runs -340 to 340 in steps of 170, y from 450
		// down to -457.5 on the sixth row.
		for (int i = 0; i < 6; i++) {
			for (int j = 0; j < 5; j++) {

				nowStage++;
				newStageButton = NGUITools.AddChild (Panel, StageButton);
				newStageButton.transform.localPosition = new Vector3 (-340 + 170 * j, 450 - 181.5f * i, 0);
				newStageButton.transform.Find ("Label").GetComponent <UILabel> ().text = nowStage.ToString ();
				newStageButton.GetComponent <StageButtonInfo> ().myIndex = nowStage;
			}
		}
	}
}
