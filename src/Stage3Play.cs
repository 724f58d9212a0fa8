/*
 * Handles clicks in a room scene. Opening the door reveals a robber, and the knife, socks and tool
 * are picked up into inventory sprites, some with a pickup panel. Clicking the robber or the
 * blanket, or cutting the pillow with the knife, leads to FailStage after a short delay. Using the
 * socks on the robber brings out the box whose CD clears the stage, and using the tool also clears
 * it. The same script serves a second scene, as Awake shows.
 */
using UnityEngine;
using System.Collections;

public class Stage3Play : MonoBehaviour {
    /// <summary>
    /// Stage number saved by ClearStage; it stays 3 unless Awake changes it.
    /// </summary>
    private int stage = 3;

	public GameObject Hero;
	public GameObject CloseDoor;
	public GameObject OpenDoor;
	public GameObject Robber;
	public GameObject KnifeOnRobber;
	public GameObject KnifeOnFloor;
	public GameObject ItemKnife;
	public GameObject Socks;
	public GameObject ItemSocks;
	public GameObject RobberOnSocks;
	public GameObject Box;
	public GameObject OpenBox;
	public GameObject CD;

	public GameObject Blanket_N;
	public GameObject Blanket_Y;
	public GameObject Sister1;
	public GameObject Sister2;

	public GameObject Pillow;
	public GameObject OpenPillow;
	public GameObject Mother;

	public GameObject ControlBlocker;
	public GameObject ClearPanel;
	public GameObject FailPanel;

	public GameObject Tool;
    public GameObject ItemTool;
    public GameObject GetItemTool;

	public GameObject Hero10;
	public GameObject Hero11;
	public GameObject Hero12;

    public GameObject NGetKnifePanel;
    public GameObject NGetSocksPanel;

    void Awake() {
        // Scenes whose name starts with "Stage6" save progress as stage 6; any other scene keeps
        // 3.
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene ().name.StartsWith ("Stage6"))
            stage = 6;
    }

    public void ClickTool() {
        Tool.SetActive(false);
        ItemTool.SetActive(true);
        GetItemTool.SetActive(true);
    }

    public void ClickBed() {
        StartCoroutine(ClickBedRoutine());
    }

    /// <summary>
    /// Hint animation: fades Hero10 in, holds for 1 s, fades it out over 0.5 s and hides it, with
    /// input blocked for 1.5 s.
    /// </summary>
    IEnumerator ClickBedRoutine() {
        ControlBlocker.SetActive(true);
        TweenAlpha.Begin(Hero10, 0.5f, 1.0f, 0);
        Hero10.SetActive(true);
        yield return new WaitForSeconds(1.0f);
        TweenAlpha.Begin(Hero10, 0.5f, 0, 0);
        yield return new WaitForSeconds(0.5f);
        Hero10.SetActive(false);
        ControlBlocker.SetActive(false);
    }

    public void UseTool() {
        StartCoroutine(UseToolRoutine());
    }

    /// <summary>
    /// Shows Hero11 and then Hero12 for 1.5 s each, and clears the stage after 3 s.
    /// </summary>
    IEnumerator UseToolRoutine() {
        ControlBlocker.SetActive(true);
        Hero11.SetActive(true);
        yield return new WaitForSeconds(1.5f);
        Hero11.SetActive(false);
        Hero12.SetActive(true);
        yield return new WaitForSeconds(1.5f);
        ControlBlocker.SetActive(false);
        Hero12.SetActive(false);

       ClearStage();
    }

    public void CloseGetItemTool() {
        GetItemTool.SetActive(false);
    }
	public void ClickDoor() {
		CloseDoor.SetActive(false);
		Robber.SetActive(true);
		KnifeOnRobber.SetActive(true);
		OpenDoor.SetActive(true);
	}

	/// <summary>
	/// Shows the hero with input blocked; ClickRobberRoutine releases input and fails the stage 2 s
	/// later.
	/// </summary>
	public void ClickRobber() {
		ControlBlocker.SetActive(true);
		Hero.SetActive(true);
		StartCoroutine(ClickRobberRoutine());
	}

	IEnumerator ClickRobberRoutine() {
		yield return new WaitForSeconds(2.0f);
		ControlBlocker.SetActive(false);
		FailStage();
	}

	public void ClickKnifeOnRobber() {
		KnifeOnRobber.SetActive(false);
		ItemKnife.SetActive(true);
		OpenNGetKnifePanel();
	}

	public void ClickKnifeOnFloor() {
		KnifeOnFloor.SetActive(false);
		ItemKnife.SetActive(true);
		OpenNGetKnifePanel();
	}
	public void ClickBlanket() {
		ControlBlocker.SetActive(true);
		Blanket_N.SetActive(false);
		Blanket_Y.SetActive(true);
		StartCoroutine(ClickBlanketRoutine());
	}

	IEnumerator ClickBlanketRoutine() {
		yield return new WaitForSeconds(1f);
		Sister1.SetActive(false);
		Sister2.SetActive(true);
		yield return new WaitForSeconds(2f);
		ControlBlocker.SetActive(false);
		FailStage();
	}

	public void UseKnife() {
		ControlBlocker.SetActive(true);
		Pillow.SetActive(false);
		OpenPillow.SetActive(true);
		StartCoroutine(UseKnifeRoutine());
	}

	IEnumerator UseKnifeRoutine() {
		yield return new WaitForSeconds(1f);
		Mother.SetActive(true);
		yield return new WaitForSeconds(2f);
		ControlBlocker.SetActive(false);
		FailStage();
	}

	public void ClickSocks() {
		Socks.SetActive(false);
		ItemSocks.SetActive(true);
		OpenNGetSocksPanel();
	}

	public void UseSocks() {
		Robber.SetActive(false);
		KnifeOnRobber.SetActive(false);
		RobberOnSocks.SetActive(true);
		// Drops the knife to the floor only if it was not already taken from the robber, so it
		// cannot be picked up twice.
		if (!ItemKnife.activeSelf) {
			KnifeOnFloor.SetActive(true);
		}
		Box.SetActive(true);
	}

	public void ClickBox() {
		Box.SetActive(false);
		OpenBox.SetActive(true);
		CD.SetActive(true);
	}

	public void ClickCD() {
		CD.SetActive(false);
		ClearStage();
	}

	public void ClearStage() {
		// Only raises the stored value. With 2 stored and stage 3 it writes 3; with 5 stored it
		// keeps 5.
		if (PlayerPrefs.GetInt ("clear_stage", 0) < stage) {
			PlayerPrefs.SetInt ("clear_stage", stage);
		}
		ClearPanel.SetActive(true);
	}

	public void FailStage() {
		FailPanel.SetActive(true);
	}

    public void OpenNGetKnifePanel()
    {
        NGetKnifePanel.SetActive(true);
    }
    public void CloseNGetKnifePanel()
    {
        NGetKnifePanel.SetActive(false);
    }
    public void OpenNGetSocksPanel()
    {
        NGetSocksPanel.SetActive(true);
    }
    public void CloseNGetSocksPanel()
    {
        NGetSocksPanel.SetActive(false);
    }
}
