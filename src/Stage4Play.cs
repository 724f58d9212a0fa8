/*
 * Runs the interactions of one puzzle stage by switching scene objects on and off from public
 * click and use handlers. Some actions end the stage at once through ClearStage. Others start a
 * coroutine that shows a reaction, waits and then calls FailStage. Awake picks the stage number
 * from the active scene's name, and ClearStage saves it as the highest cleared stage in
 * PlayerPrefs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Stage4Play : MonoBehaviour
{
    public GameObject Door1, Door2, Door3;
    public GameObject BigKnife, Knife;
    public GameObject ItemBigKnife, ItemKnife;
    public GameObject Sister1, Sister2, Sister3;
    public GameObject CD;
    public GameObject PosterNormal, PosterHand, PosterKnife, PosterNormal2;
    public GameObject ControlBlocker;
    public GameObject ClearPanel, FailPanel;

    public GameObject Remocon, ItemRemocon, GetRemocon;
    public GameObject TV1, TV2;
    public GameObject Sister_1, Sister_2, Sister_3;
    public GameObject Pill;
    public GameObject CD_;
    /// <summary>
    /// Static, so every instance shares it and keeps the value the last Awake set: 16 in the scene
    /// named Stage16, 4 in any other.
    /// </summary>
    private static int stage = 4;
    private void Awake()
    {
        if (SceneManager.GetActiveScene().name == "Stage16")
        {
            stage = 16;
        }
        else
        {
            stage = 4;
        }
    }

    public GameObject NGetKnifePanel;
    public GameObject NGetBigKnifePanel;

    public void ClickRemocon()
    {
        Remocon.SetActive(false);
        ItemRemocon.SetActive(true);
        GetRemocon.SetActive(true);
    }
    public void UseRemocon()
    {
        TV1.SetActive(false);
        TV2.SetActive(true);
        Sister_1.SetActive(false);
        Sister_2.SetActive(true);
    }
    public void CloseGetRemocon()
    {
        GetRemocon.SetActive(false);
    }
    public void ClickPill()
    {
        Pill.transform.localPosition = new Vector3(11.2f, -558.73f, 0f);
    }
    public void ClickCD_()
    {
        CD_.SetActive(false);
        ClearStage();
    }
    public void ClickSister_()
    {
        StartCoroutine(ClickSister_Routine());
    }

    IEnumerator ClickSister_Routine()
    {
        // The blocker stays on for the whole 2-second wait and is switched off just before the
        // fail panel opens.
        ControlBlocker.SetActive(true);
        Sister_1.SetActive(false);
        Sister_3.SetActive(true);

        yield return new WaitForSeconds(2f);
        ControlBlocker.SetActive(false);
        FailStage();
    }
    public void ClickDoor1()
    {
        Door1.SetActive(false);
    }
    public void ClickDoor2()
    {
        // The blocker goes on before the coroutine starts. The routine swaps Sister1 for Sister2
        // after 1 second, then fails the stage 2 seconds later, 3 seconds in all.
        ControlBlocker.SetActive(true);
        Door2.SetActive(false);
        StartCoroutine(ClickDoor2Routine());
    }
    IEnumerator ClickDoor2Routine()
    {
        yield return new WaitForSeconds(1f);
        Sister1.SetActive(false);
        Sister2.SetActive(true);

        yield return new WaitForSeconds(2f);
        ControlBlocker.SetActive(false);
        FailStage();
    }
    public void ClickDoor3()
    {
        Door3.SetActive(false);
    }
    public void ClickBigKnife()
    {
        BigKnife.SetActive(false);
        ItemBigKnife.SetActive(true);
        OpenNGetBigKnifePanel();
    }
    public void ClickKnife()
    {
        Knife.SetActive(false);
        ItemKnife.SetActive(true);
        OpenNGetKnifePanel();
    }
    public void ClickPosterNormal()
    {
        CD.SetActive(false);
        PosterNormal.SetActive(false);
        PosterHand.SetActive(true);
        StartCoroutine(ClickPosterNormalRoutine());
    }
    /// <summary>
    /// ClickPosterNormal and UseBigKnife both start this routine. Unlike the door and sister
    /// routines, it never touches ControlBlocker.
    /// </summary>
    IEnumerator ClickPosterNormalRoutine()
    {
        yield return new WaitForSeconds(1f);
        Sister3.SetActive(true);

        yield return new WaitForSeconds(2f);
        FailStage();
    }
    public void UseBigKnife()
    {
        CD.SetActive(false);
        PosterNormal.SetActive(false);
        PosterKnife.SetActive(true);
        StartCoroutine(ClickPosterNormalRoutine());
    }
    public void UseKnife()
    {
        // Swaps the poster without ending the stage, unlike the other poster actions.
        PosterNormal.SetActive(false);
        PosterNormal2.SetActive(true);
    }
    public void ClickCD()
    {
        // Clears immediately, with no delay or blocker.
        CD.SetActive(false);
        ClearStage();
    }

    public void ClearStage()
    {
        // Only ever raises the saved record. If clear_stage holds 16, clearing stage 4 leaves it
        // at 16. If the key is absent, GetInt returns 0 and the value becomes the stage number.
        if (PlayerPrefs.GetInt("clear_stage", 0) < stage)
        {
            PlayerPrefs.SetInt("clear_stage", stage);
        }

        ClearPanel.SetActive(true);
    }

    public void FailStage()
    {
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

    public void OpenNGetBigKnifePanel()
    {
        NGetBigKnifePanel.SetActive(true);
    }

    public void CloseNGetBigKnifePanel()
    {
        NGetBigKnifePanel.SetActive(false);
    }
}
