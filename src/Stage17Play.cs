/*
 * Runs a stage with two timed outcomes. Each click on the rocker's head shortens its TweenRotation
 * duration by 0.1. Once the duration is at or below 0.2, the puppy sequence runs and ends in
 * failure. Clicking the door starts IfClear, which fails after about 5.5 seconds. ClickCD stops
 * every coroutine on this component, including both fail sequences, and then plays the clear
 * sequence. The foot targets only toggle between two sprites.
 */
using UnityEngine;
using System.Collections;

public class Stage17Play : MonoBehaviour 
{
    private static int stage = 17;

    public GameObject ControlBlocker;
    public GameObject ClearPanel;
    public GameObject FailPanel;

    // Scene-specific
    public TweenRotation RockerHeadRotation;

    public GameObject Body1;
    public GameObject Body2;

    public GameObject Door1;
    public GameObject Door2;

    public GameObject Foot1;
    public GameObject Foot2;

    public GameObject Sister1;
    public GameObject Sister2;

    public GameObject Hero1;
    public GameObject Hero2;
    public GameObject Hero3;
    public GameObject Hero4;

    public GameObject Puppy;

    public void ClickRockerHead()
    {
        // Once the threshold is reached, further clicks are ignored, so PuppyRoutine starts only
        // once.
        if(RockerHeadRotation.duration <= 0.2f)
        {
            return;
        }

        // Each click makes the head rock faster.
        RockerHeadRotation.duration -= 0.1f;

        if(RockerHeadRotation.duration <= 0.2f)
        {
            StartCoroutine (PuppyRoutine ());
        }
    }

    private IEnumerator PuppyRoutine()
    {
        ControlBlocker.SetActive (true);

        yield return new WaitForSeconds (0.5f);

        Puppy.SetActive (true);

        yield return new WaitForSeconds (1f);

        Hero1.SetActive (true);

        yield return new WaitForSeconds (1.5f);

        FailStage ();
        ControlBlocker.SetActive (false);
    }

    public void ClickFoot1()
    {
        Foot1.SetActive (false);
        Foot2.SetActive (true);
    }

    public void ClickFoot2()
    {
        Foot1.SetActive (true);
        Foot2.SetActive (false);
    }

    public void ClickDoor()
    {
        StartCoroutine (IfClear ());
    }

    private IEnumerator IfClear()
    {
        // Input stays open for the first 3.5 seconds, so the player can still reach the CD before
        // the blocker rises.
        Hero2.SetActive (true);
        yield return new WaitForSeconds (3.5f);

        ControlBlocker.SetActive (true);

        Body1.SetActive (false);

        Door1.SetActive (true);
        Door2.SetActive (true);

        yield return new WaitForSeconds (1f);

        Sister1.SetActive (false);
        Hero2.SetActive (false);

        Sister2.SetActive (true);

        yield return new WaitForSeconds (1f);

        ControlBlocker.SetActive (false);
        FailStage ();
    }

    public void ClickCD()
    {
        ControlBlocker.SetActive (true);
        // This cancels a pending IfClear or PuppyRoutine so its fail panel never opens; ClickCDR
        // is started after the stop, so it survives.
        StopAllCoroutines ();

        Hero2.SetActive (false);

        Hero3.SetActive (true);

        StartCoroutine (ClickCDR ());
    }

    private IEnumerator ClickCDR()
    {
        yield return new WaitForSeconds (1f);

        Hero3.SetActive (false);
        Hero4.SetActive (true);

        yield return new WaitForSeconds (1f);

        ControlBlocker.SetActive (false);
        ClearStage ();
    }

    public void CloseControlBlock()
    {
        ControlBlocker.SetActive(false);
    }

    public void ClearStage()
    {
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
}
