/*
 * Runs the first stage. Its hero and box steps are public methods that chain: ClickBox raises the
 * blocker and shows Hero2, and HideHero2 hides the box, shows Hero3 and hides Hero2. Each doll
 * click hides that doll, and the fail sequence starts once all three are hidden. Unlike the other
 * stages, ClearStage and FailStage wait one second through coroutines before they open their
 * panel.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class Stage1Play : MonoBehaviour 
{
    private static int stage = 1;

    public GameObject Hero1;
    public GameObject Hero2;
    public GameObject Hero3;

    public GameObject Blanket_N;
    public GameObject Blanket_Y;

    public GameObject Box;

    public GameObject Doll1;
    public GameObject Doll2;
    public GameObject Doll3;

    public GameObject Sister1;
    public GameObject Sister2;

    public GameObject ControlBlocker;
    public GameObject ClearPanel;
    public GameObject FailPanel;

    public void HideHero1()
    {
        Hero1.SetActive (false);
    }

    public void ShowHero2()
    {
        Hero2.SetActive (true);
    }

    public void HideHero2()
    {
        // The box is hidden and Hero3 shown before Hero2 is turned off.
        HideBox ();
        ShowHero3 ();

        Hero2.SetActive (false);
    }

    public void ShowHero3()
    {
        Hero3.SetActive (true);
    }

    public void ClickBlanket_N()
    {
        Blanket_N.SetActive (false);
        Blanket_Y.SetActive (true);
    }

    public void HideBox()
    {
        Box.SetActive (false);
    }

    public void ClickBox()
    {
        ControlBlocker.SetActive (true);

        ShowHero2 ();
    }

    public void ClickDoll1()
    {
        Doll1.SetActive (false);

        // The activeSelf checks make the click order irrelevant; only the click that hides the
        // last doll starts the routine.
        if(Doll1.activeSelf == false && Doll2.activeSelf == false && Doll3.activeSelf == false)
        {
            StartCoroutine (ClickDollRoutine ());
        }
    }

    public void ClickDoll2()
    {
        Doll2.SetActive (false);

        if(Doll1.activeSelf == false && Doll2.activeSelf == false && Doll3.activeSelf == false)
        {
            StartCoroutine (ClickDollRoutine ());
        }
    }

    public void ClickDoll3()
    {
        Doll3.SetActive (false);

        if(Doll1.activeSelf == false && Doll2.activeSelf == false && Doll3.activeSelf == false)
        {
            StartCoroutine (ClickDollRoutine ());
        }
    }

    private IEnumerator ClickDollRoutine()
    {
        // Waits one frame before the sister swap.
        yield return null;

        // Taking all three dolls wakes the sister.
        Sister1.SetActive (false);
        Sister2.SetActive (true);
        FailStage ();
    }

    public void ClearStage()
    {
        StartCoroutine (ClearStageRoutine ());
    }

    private IEnumerator ClearStageRoutine()
    {
        // The save and the clear panel happen one second after the call.
        yield return new WaitForSeconds (1f);

        if (PlayerPrefs.GetInt("clear_stage", 0) < stage)
        {
            PlayerPrefs.SetInt("clear_stage", stage);
        }
        ClearPanel.SetActive(true);
    }

    public void FailStage()
    {
        StartCoroutine (FailStageRoutine ());
    }

    private IEnumerator FailStageRoutine()
    {
        // The fail panel opens one second after the call.
        yield return new WaitForSeconds (1f);

        FailPanel.SetActive(true);
    }
}
