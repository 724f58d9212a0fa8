/*
 * Runs a stage with a guard, a camera item and a rocker. Clicking the guard spawns a copy of
 * Hero1, and is_crush blocks further copies until EndGuard is called. Using the camera shows the
 * shot, hides the guard and blocks input for 2 seconds. Clicking the rocker fails after 2 seconds,
 * and clicking the CD clears the stage.
 */
using UnityEngine;
using System.Collections;

public class Stage15Play : MonoBehaviour 
{
    private static int stage = 15;

    public GameObject ControlBlocker;
    public GameObject ClearPanel;
    public GameObject FailPanel;

    // Scene-specific
    public GameObject Guard;
    public GameObject Shot;

    public GameObject Cam;
    public GameObject SlotCam;
    public GameObject GetCam;

    public GameObject Hero1;
    public GameObject Hero2;
    public GameObject Hero3;
    public GameObject CD;

    /// <summary>
    /// Set while a guard reaction is in progress, so that only one copy exists at a time.
    /// </summary>
    private bool is_crush = false;

    public void ClickGuard()
    {
        // Guard clicks are ignored while input is blocked, such as during UseCam's two seconds.
        if(ControlBlocker.activeSelf)
        {
            return;
        }

        if(is_crush)
        {
            return;
        }

        // This is set before the copy is made, so further clicks do nothing until EndGuard resets
        // it.
        is_crush = true;

        GameObject clone = NGUITools.AddChild(Hero1.transform.parent.gameObject, Hero1);
        clone.transform.localPosition = Hero1.transform.localPosition;
        clone.SetActive (true);
    }

    public void EndGuard()
    {
        is_crush = false;
    }

    public void ClickCam()
    {
        Cam.SetActive (false);

        SlotCam.SetActive (true);
        GetCam.SetActive (true);
    }

    public void UseCam()
    {
        // The blocker is raised here and released by UseCamEnd 2 seconds later.
        ControlBlocker.SetActive (true);

        Shot.SetActive (true);
        Guard.SetActive (false);

        Hero2.SetActive (true);

        StartCoroutine (UseCamEnd ());
    }

    private IEnumerator UseCamEnd()
    {
        yield return new WaitForSeconds (2f);

        ControlBlocker.SetActive (false);
    }
        
    public void ClickRocker()
    {
        StartCoroutine (ClickRockerR ());
    }

    private IEnumerator ClickRockerR()
    {
        ControlBlocker.SetActive (true);

        Hero3.SetActive (true);

        yield return new WaitForSeconds (2f);

        ControlBlocker.SetActive (false);
        FailStage ();
    }

    public void ClickCD()
    {
        CD.SetActive (false);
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
