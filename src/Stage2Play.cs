/*
 * Drives a puzzle stage whose goal is collecting albums. Clicks on books, tools and characters
 * toggle GameObjects, and two flags gate actions: is_ladder (set by UseRuler) for the books up
 * high, and tool1 (set by UseTool1) for Books5 and the sister. A gated click made too early plays
 * BooksOnTopMotion instead. Album counts progress, and CheckClear either clears the stage at 5 or
 * opens a counter panel. Several handlers leave ControlBlocker on and rely on a later public call
 * such as OnHero5, HideHero1 or OnSister to turn it off.
 */
using UnityEngine;
using System.Collections;

using UnityEngine.Advertisements;

public class Stage2Play : MonoBehaviour {

	/// <summary>
	/// Set only by UseRuler and never reset.
	/// </summary>
	private bool is_ladder;

	public GameObject Hero1;
	public GameObject Hero2;
	public GameObject Ruler;
	public GameObject ItemRuler;
	public GameObject Books1;
	public GameObject Books2;
	public GameObject Books3;
	public GameObject Books4;
	public GameObject Books5;
	public GameObject Books6;
	public GameObject Books7;
	public GameObject BooksOnCD_;
	public GameObject BooksOnSister_;
	public GameObject Books1Clear;
	public GameObject Books2Clear;
	public GameObject Books3Clear;
	public GameObject Books4Clear;
	public GameObject Books5Clear;
	public GameObject Books6Clear;
	public GameObject Books7Clear;
	public GameObject BooksClearOnSister;
	public GameObject BooksClearOnCD;
	public GameObject Albums1;
	public GameObject Albums2;
	public GameObject Albums3;
	public GameObject Albums4;
	public GameObject Sister1;
	public GameObject Sister2;
	public GameObject BooksOnSister;
	public GameObject BooksOnTop1;
	public GameObject BooksOnTop2;
	public GameObject BooksOnTop3;
	public GameObject BooksOnCD;
	public GameObject Hero4;
	public GameObject Hero5;
	public GameObject ControlBlocker;
	public GameObject ClearPanel;
	public GameObject FailPanel;
	public GameObject ClearBook1;
	public GameObject ClearBook2;
	public GameObject ClearBook3;
	public GameObject ClearBook4;
	public GameObject ClearBook5;
	/// <summary>
	/// Progress counter checked by CheckClear. The first album adds 5; the other albums and
	/// HideHero2 add 1 each.
	/// </summary>
	int Album;

	[SerializeField]
	int stage = 2;

	public GameObject GetTool1;
	public GameObject Tool1;
	public GameObject ItemTool1;
	public GameObject Dust;
	public GameObject UsingTool1;
	private bool tool1;

	public GameObject NGetItemPanel;
	public GameObject UIRoot;
	public GameObject NGetCDPanel;
	public UILabel NGetCDPanelLabel;
	private GameObject Latest_NGetCDPanelClone;

	/// <summary>
	/// Takes the stage number from the scene name after its first five characters, so "Stage12"
	/// gives 12. TryParse always writes stage, so the serialized default of 2 is replaced, and an
	/// unparsable remainder gives 0. A name shorter than five characters makes Substring throw.
	/// </summary>
	private void Awake() {
		int.TryParse (UnityEngine.SceneManagement.SceneManager.GetActiveScene ().name.Substring (5), out stage);
	}

	public void CloseGetTool1() {
		GetTool1 .SetActive(false);
	}
	public void ClickTool1() {
		Tool1.SetActive(false);
		ItemTool1.SetActive(true);
		GetTool1.SetActive(true);
	}
	public void UseTool2() {
		ControlBlocker.SetActive(true);
		Hero1.SetActive(true);
	}
	public void FinishUseTool2() {
		ControlBlocker.SetActive(false);
		Hero1.SetActive(false);
		Dust.SetActive(true);
	}
	public void UseTool1() {
		UsingTool1.SetActive(true);
		tool1=true;
	}
	public void ClickBooks1_() {
		Books1.SetActive(false);
		Books1Clear.SetActive(true);
	}
	public void ClickBooks2_() {
		Books2.SetActive(false);
		Books2Clear.SetActive(true);
	}
	public void ClickBooks3_() {
		Books3.SetActive(false);
		Books3Clear.SetActive(true);
	}
	public void ClickBooks4_() {
		Books4.SetActive(false);
		Books4Clear.SetActive(true);
	}
	/// <summary>
	/// Without the tool the click only plays the hint animation, and the books stay in place.
	/// </summary>
	public void ClickBooks5_() {
		if (!tool1) {
			StartCoroutine(BooksOnTopMotion());
			return;
		}
		Books5.SetActive(false);
		Books5Clear.SetActive(true);
	}
	public void ClickBooks6_() {
		Books6.SetActive(false);
		Books6Clear.SetActive(true);
	}
	public void ClickBooks7_() {
		Books7.SetActive(false);
		Books7Clear.SetActive(true);
	}

	public void ClickBooksOnCD_() {
		BooksOnCD_.SetActive(false);
		BooksClearOnCD.SetActive(true);
		Albums1.SetActive(true);
	}

	public void ClickSister_() {

		if (!tool1) {
			StartCoroutine(BooksOnTopMotion());
			return;
		}
        
		// ClickSisterRoutine swaps the sister sprites but does not release the blocker; OnSister
		// does.
		ControlBlocker.SetActive(true); 
		BooksOnSister_.SetActive(false);
		BooksClearOnSister.SetActive(true);
		StartCoroutine(ClickSisterRoutine());
	}

	public void ClickDestroyCaller(GameObject g) {
		g.SetActive(false);
	}

	public void ClickBooksOnTop1() {
		if (is_ladder) {
			BooksOnTop1.SetActive (false);
			ClearBook2.SetActive (true);
		} else {
			StartCoroutine(BooksOnTopMotion ());
		}
	}

	public void ClickBooksOnTop2() {
		if (is_ladder) {
			BooksOnTop2.SetActive (false);
			ClearBook3.SetActive (true);
		} else {
			StartCoroutine(BooksOnTopMotion ());
		}
	}

	public void ClickBooksOnTop3() {
		if (is_ladder) {
			BooksOnTop3.SetActive (false);
			ClearBook4.SetActive (true);
		} else {
			StartCoroutine(BooksOnTopMotion ());
		}
	}

	/// <summary>
	/// Unlike the other top-shelf handlers, this leaves ControlBlocker on. OnHero5 releases it,
	/// hides the books and enables the album's BoxCollider so the album can receive clicks.
	/// </summary>
	public void ClickBooksOnCD() {
		if (is_ladder) {
			ControlBlocker.SetActive (true);
			ClearBook5.SetActive (true);
			Hero5.SetActive (true);
		} else {
			StartCoroutine(BooksOnTopMotion ());
		}
	}

	/// <summary>
	/// Hint shown when a gated object is clicked too early. It fades Hero4 in, holds, fades it out
	/// and hides it, about 2 s in all with input blocked.
	/// </summary>
	IEnumerator BooksOnTopMotion() {
		ControlBlocker.SetActive (true);
		TweenAlpha.Begin (Hero4, 0.5f, 1f, 0);
		Hero4.SetActive (true);

		yield return new WaitForSeconds (1.5f);
		TweenAlpha.Begin (Hero4, 0.5f, 0f, 0);

		yield return new WaitForSeconds (0.5f);
		ControlBlocker.SetActive (false);
		Hero4.SetActive (false);
	}

	public void OnHero5() {
		ControlBlocker.SetActive(false);
		Hero5.SetActive(false);
		BooksOnCD.SetActive(false);
		Albums1.GetComponent<BoxCollider>().enabled=true;
	}

	public void ShowHero1() {
		Hero1.SetActive(true);
	}

	/// <summary>
	/// Releases the blocker, and then ShowHero2 sets it again at once, so input stays blocked until
	/// HideHero2.
	/// </summary>
	public void HideHero1() {
		ControlBlocker.SetActive(false);
		Hero1.SetActive(false);
		ShowHero2();
	}

	public void ShowHero2() {
		ControlBlocker.SetActive(true);
		Hero2.SetActive(true);
	}

	public void HideHero2() {
		ControlBlocker.SetActive(false);
		Hero2.SetActive(false);
		Album++;
		CheckClear();
	}

	public void ClickBooks1() {
		Books1.SetActive(false);
		Books1Clear.SetActive(true);
	}

	public void ClickBooks2() {
		Books2.SetActive(false);
		Books2Clear.SetActive(true);
		Albums1.SetActive(true);
	}

	public void ClickClearBooks1() {
		Books1Clear.SetActive(false);
	}

	public void ClickClearBooks2() {
		Books2Clear.SetActive(false);
	}

	public void ClickRuler() {
		Ruler.SetActive(false);
		ItemRuler.SetActive(true);
        OpenNGetItemPanel();
	}

	public void UseRuler() {
		is_ladder = true;
		ShowHero1 ();
	}

	public void ClickAlbum1() {
		Albums1.SetActive(false);
		// Adding 5 reaches the threshold on its own, so this album clears the stage even when
		// Album was 0.
		Album+=5;
		CheckClear();
	}
	public void ClickAlbum2() {
		Albums2.SetActive(false);
		Album++;
		CheckClear();
	}
	public void ClickAlbum3() {
		Albums3.SetActive(false);
		Album++;
		CheckClear();
	}
	public void ClickAlbum4() {
		Albums4.SetActive(false);
		Album++;
		CheckClear();
	}

	/// <summary>
	/// Below 5 it shows the counter instead; for example, Album 3 opens a clone labelled "(3/5)".
	/// </summary>
	public void CheckClear() {
		if (Album >= 5) {
			ClearStage ();
		} else {
            OpenNGetCDPanel(Album);
		}
	}

	public void ClickSister() {
		ControlBlocker.SetActive(true); 
		BooksOnSister.SetActive(false);
		ClearBook1.SetActive(true);
		StartCoroutine(ClickSisterRoutine());
	}

	IEnumerator ClickSisterRoutine() {
		yield return new WaitForSeconds(1f);
		Sister1.SetActive(false);
		Sister2.SetActive(true);
	}

	public void OnSister() {
		ControlBlocker.SetActive(false);
		StartCoroutine (OnSisterRoutine ());
	}

	/// <summary>
	/// Waits 1 s before showing the fail panel; OnSister has already released the blocker.
	/// </summary>
	IEnumerator OnSisterRoutine() {
		yield return new WaitForSeconds(1f);
		FailStage();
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

    public void OpenNGetItemPanel()
    {
        NGetItemPanel.SetActive(true);
    }
    public void CloseNGetItemPanel()
    {
        NGetItemPanel.SetActive(false);
    }
    public void OpenNGetCDPanel(int amount)
    {
        NGetCDPanelLabel.text = "(" + amount + "/5)";
        // Each call adds a new clone under UIRoot. Only the latest one is tracked, and
        // CloseNGetCDPanel destroys it, so closed clones do not pile up.
        Latest_NGetCDPanelClone = NGUITools.AddChild(this.UIRoot, NGetCDPanel);
        Latest_NGetCDPanelClone.SetActive(true);
    }
    public void CloseNGetCDPanel()
    {
        Destroy(Latest_NGetCDPanelClone);
    }
}
