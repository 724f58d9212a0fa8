/*
 * Runs the final scene. Start plays a 5 s intro with input blocked, then shows the first chat
 * line. ClickSister plays the winning ending and ViewMom the failing one; each ends by showing
 * Dark, releasing input and opening the matching result panel. ViewMom animates GamePanel through
 * two callbacks that iTween invokes by name.
 */
using UnityEngine;
using System.Collections;

public class Stage30Play : MonoBehaviour {
    private static int stage = 30;

	public GameObject	ControlBlocker;
	public GameObject	ClearPanel;
	public GameObject	FailPanel;
	public GameObject	GamePanel;

	public GameObject	Sister1;
	public GameObject	Sister2;
	public GameObject	Sister3;
	public GameObject	FailSister;

	public GameObject	Hero;
	public GameObject	HeroEye;
	public GameObject	SuccessHero;

	public GameObject	Chat1;
	public GameObject	Chat2;

	public GameObject	Dark;
	public GameObject	PrevButton;
	public GameObject	NextButton;

	public void Start() {
		StartCoroutine(StartR());
	}

	IEnumerator StartR() {
		ControlBlocker.SetActive(true);
		yield return new WaitForSeconds(5.0f);
		Sister1.SetActive(false);
		Sister2.SetActive(true);

		Chat1.SetActive(true);
		ControlBlocker.SetActive(false);
	}

	public void NextChat() {
		Chat1.SetActive(false);
		Chat2.SetActive(true);
	}

	public void ClickSister() {
		StartCoroutine(ClickSisterR());
	}

	/// <summary>
	/// Hides the chat and navigation buttons, then reveals Label1 to Label5 at 3.5 s intervals.
	/// About 22 s pass (2 + 5×3.5 + 2.5) before ClearStage runs.
	/// </summary>
	IEnumerator ClickSisterR() {
		ControlBlocker.SetActive(true);
		Chat1.SetActive(false);
		Chat2.SetActive(false);
		Sister2.SetActive(false);
		Sister3.SetActive(true);
		PrevButton.SetActive(false);
		NextButton.SetActive(false);
		SuccessHero.SetActive(true);
		yield return new WaitForSeconds(2.0f);
		Label1.SetActive(true);
		yield return new WaitForSeconds(3.5f);
		Label2.SetActive(true);
		yield return new WaitForSeconds(3.5f);
		Label3.SetActive(true);
		yield return new WaitForSeconds(3.5f);
		Label4.SetActive(true);
		yield return new WaitForSeconds(3.5f);
		Label5.SetActive(true);
		yield return new WaitForSeconds(3.5f);
		Dark.SetActive(true);
		yield return new WaitForSeconds(2.5f);
		ControlBlocker.SetActive(false);
		ClearStage();
	}

	public GameObject Label1;
	public GameObject Label2;
	public GameObject Label3;
	public GameObject Label4;
	public GameObject Label5;

	public void ViewMom() {
		StartCoroutine(ViewMomR());
	}

	IEnumerator ViewMomR() {
		ControlBlocker.SetActive(true);
		yield return new WaitForSeconds(1.0f);
		Hero.SetActive(true);
		HeroEye.SetActive(true);
		FailSister.SetActive(true);
		// Both tweens run in parallel over 2 s: scale goes from 1 to 3 and x from -1200 to -3300,
		// fed on each update to UpdateStageScale and UpdateStageX. Renaming those methods breaks
		// this lookup by string.
		iTween.ValueTo(gameObject, iTween.Hash("onUpdate", "UpdateStageScale",
			"from", 1f, "to", 3f, "time", 2f));
		iTween.ValueTo(gameObject, iTween.Hash("onUpdate", "UpdateStageX",
			"from", -1200f, "to", -3300f, "time", 2f));
		yield return new WaitForSeconds(5.0f);
		Dark.SetActive(true);
		yield return new WaitForSeconds(2.5f);
		ControlBlocker.SetActive(false);
		FailStage();
	}

	public void UpdateStageScale(float v) {
		// Z scale stays at 1, so only the x and y axes zoom.
		GamePanel.transform.localScale = new Vector3(v, v, 1f);
	}

	public void UpdateStageX(float v) {
		// Only x changes; y and z are copied back from the current position.
		GamePanel.transform.localPosition
			= new Vector3(v, GamePanel.transform.localPosition.y , GamePanel.transform.localPosition.z);
	}

	public void ClearStage() {
		if (PlayerPrefs.GetInt ("clear_stage", 0) < stage) {
			PlayerPrefs.SetInt ("clear_stage", stage);
		}
		ClearPanel.SetActive(true);
	}

	public void FailStage() {
		FailPanel.SetActive(true);
	}
}
