/*
 * Plays a scripted scene in response to UI clicks. Each public handler either swaps sprites
 * directly or starts a coroutine that toggles GameObjects in timed steps and asks stage29NextMap
 * to move between maps. Timed sequences turn ControlBlocker on first and off at the end, so a
 * second click cannot start an overlapping sequence. Tapping the poster directly leads to
 * FailStage, while ClickButtonR ends in ClearStage, which records progress.
 */
using UnityEngine;
using System.Collections;

public class Stage29Play : MonoBehaviour {
    /// <summary>
    /// Fixed stage number that ClearStage writes to the "clear_stage" preference on a win.
    /// </summary>
    private static int stage = 29;

	public GameObject	ControlBlocker;
	public GameObject	ClearPanel;
	public GameObject	FailPanel;

	public GameObject	Hero1;
	public GameObject	Hero2;
	public GameObject	Robber1;
	public GameObject	Robber2;
	public GameObject	Itembox;
	public GameObject	Item1;
	public GameObject	Dog;
	public Stage29NextMap	stage29NextMap;

	public GameObject	Hero3;
	public GameObject	Hero4;
	public GameObject	Item2;
	public GameObject	SlotItem2;
	public GameObject	GetItem2;
	public GameObject	SlotItem1;
	public GameObject	GetItem1;

	public GameObject	Hero5;
	public GameObject	Hero6;
	public GameObject	Hero7;
	public GameObject	Poster;
	public GameObject	SuccessPoster;
	public GameObject	FailPoster;
	public GameObject	Button;
	public GameObject	ActiveButton;
	public GameObject	AlbumSet;

	public GameObject	ThrowItem2;
	public GameObject	Dog2;
	public GameObject	Dog3;
	public GameObject	Dog4;
	public GameObject	GymBall1;
	public GameObject	GymBall2;
	public GameObject	Hero8;
	public GameObject	Hero9;

	public void ClickHero1Foot() {
		StartCoroutine (ClickHero1FootR ());
	}

	/// <summary>
	/// Takes 3 s in all. After 0.5 s the robber changes state and the item box, first item and dog
	/// appear; 2.5 s later Hero3 replaces Hero2 and input is unblocked.
	/// </summary>
	private IEnumerator ClickHero1FootR() {
		ControlBlocker.SetActive (true);
		Hero1.SetActive (false);
		Hero2.SetActive (true);
		yield return new WaitForSeconds (0.5f);
		Robber1.SetActive (false);
		Robber2.SetActive (true);
		Itembox.SetActive (true);
		Item1.SetActive (true);
		Dog.SetActive (true);
		yield return new WaitForSeconds (2.5f);
		Hero2.SetActive (false);
		Hero3.SetActive (true);
		ControlBlocker.SetActive (false);
	}

	public void ClickHero3() {
		StartCoroutine (ClickHero3R ());
	}

	private IEnumerator ClickHero3R() {
		ControlBlocker.SetActive (true);
		Hero3.SetActive (false);
		Hero4.SetActive (true);
		// The map object is activated right before NextMap is called, so the call runs on an
		// active object even if it was hidden earlier; the same pair recurs in the other
		// sequences.
		stage29NextMap.gameObject.SetActive (true);
		stage29NextMap.NextMap ();
		yield return new WaitForSeconds (1.5f);
		Hero4.SetActive (false);
		Hero5.SetActive (true);
		Item2.SetActive (true);
		ControlBlocker.SetActive (false);
	}

	public void ClickItem1() {
		Item1.SetActive (false);
		GetItem1.SetActive (true);
		SlotItem1.SetActive (true);
	}

	public void ClickItem2() {
		Item2.SetActive (false);
		GetItem2.SetActive (true);
		SlotItem2.SetActive (true);
	}

	public void UseItem1() {
		Poster.SetActive (false);
		SuccessPoster.SetActive (true);
	}

	public void UseItem2() {
		StartCoroutine (UseItem2R ());
	}

	/// <summary>
	/// Longest sequence, about 10 s of waits (1+1+1+1+1.5+1+2+1.5) with input blocked throughout.
	/// Between steps the map is moved forward, back with PrevMap, and then forward again.
	/// </summary>
	private IEnumerator UseItem2R() {
		ControlBlocker.SetActive (true);
		Hero5.SetActive (false);
		Hero6.SetActive (true);
		yield return new WaitForSeconds (1.0f);
		Hero6.SetActive (false);
		Hero7.SetActive (true);
		ThrowItem2.SetActive (true);
		yield return new WaitForSeconds (1.0f);
		Dog.SetActive (false);
		Dog2.SetActive (true);
		yield return new WaitForSeconds (1.0f);

		stage29NextMap.gameObject.SetActive (true);
		stage29NextMap.NextMap ();
		Dog3.SetActive (true);
		GymBall1.SetActive (true);
		yield return new WaitForSeconds (1.0f);

		Dog3.SetActive (false);
		Dog4.SetActive (true);
		GymBall1.SetActive (false);
		GymBall2.SetActive (true);
		yield return new WaitForSeconds (1.5f);

		GymBall2.SetActive (false);
		Hero7.SetActive (false);

		stage29NextMap.gameObject.SetActive (true);
		stage29NextMap.PrevMap ();
		Dog4.SetActive (false);
		Hero8.SetActive (true);
		yield return new WaitForSeconds (1.0f);

		stage29NextMap.gameObject.SetActive (true);
		stage29NextMap.NextMap ();
		yield return new WaitForSeconds (2.0f);

		Hero8.SetActive (false);
		Hero9.SetActive (true);
		yield return new WaitForSeconds (1.5f);

		stage29NextMap.gameObject.SetActive (true);
		ControlBlocker.SetActive (false);
	}

	public void ClickButton() {
		StartCoroutine (ClickButtonR ());
	}

	private IEnumerator ClickButtonR() {
		ControlBlocker.SetActive (true);
		Button.SetActive (false);
		ActiveButton.SetActive (true);
		yield return new WaitForSeconds (1.0f);

		AlbumSet.SetActive (true);
		stage29NextMap.gameObject.SetActive (true);
		stage29NextMap.NextMap ();
		yield return new WaitForSeconds (2.0f);

		ControlBlocker.SetActive (false);
		ClearStage ();
	}

	public void ClickPoster() {
		StartCoroutine (ClickPosterR ());
	}

	private IEnumerator ClickPosterR() {
		ControlBlocker.SetActive (true);
		Poster.SetActive (false);
		FailPoster.SetActive (true);
		yield return new WaitForSeconds (1.0f);
		FailStage ();
		ControlBlocker.SetActive (false);
	}

	public void ClearStage() {
		// Only raises the saved value. With 27 stored it writes 29; with 30 stored it leaves 30,
		// so replaying an earlier stage never lowers progress.
		if (PlayerPrefs.GetInt ("clear_stage", 0) < stage) {
			PlayerPrefs.SetInt ("clear_stage", stage);
		}
		ClearPanel.SetActive (true);
	}

	public void FailStage() {
		FailPanel.SetActive (true);
	}
}
