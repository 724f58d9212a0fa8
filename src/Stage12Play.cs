/*
 * Runs a stage with three dolls, a blanket, a switch and a CD. Every doll click hides that doll
 * and adds to the shared doll_count. The second doll taken starts the fail sequence, in which the
 * sister wakes. Clicking the switch reveals the CD, and clicking the CD clears the stage directly.
 */
using UnityEngine;
using System.Collections;

public class Stage12Play : MonoBehaviour 
{
    private static int stage = 12;

    public GameObject ControlBlocker;
    public GameObject ClearPanel;
    public GameObject FailPanel;

    // Scene-specific
    public GameObject Blanket;
    public GameObject OpenBlanket;

    public GameObject Doll1;
    public GameObject Doll2;
    public GameObject Doll3;
    public GameObject Switch;

    public GameObject CD;

    /// <summary>
    /// Dolls taken so far, in any order; it reaches 2 on the second doll.
    /// </summary>
    private int doll_count = 0;
    public GameObject Sister1;
    public GameObject Sister2;

    public void ClickDoll1()
    {
        Doll1.SetActive (false);
        doll_count++;

        // Any two of the three dolls are enough to fail.
        if(doll_count >= 2)
        {
            StartCoroutine (Fail ());
        }
    }

    public void ClickDoll2()
    {
        Doll2.SetActive (false);
        doll_count++;

        if(doll_count >= 2)
        {
            StartCoroutine (Fail ());
        }
    }

    public void ClickDoll3()
    {
        Doll3.SetActive (false);
        doll_count++;

        if(doll_count >= 2)
        {
            StartCoroutine (Fail ());
        }
    }

    /// <summary>
    /// Input is blocked; after 1 s the sister sprite swaps, and after 2 more seconds the fail panel
    /// opens.
    /// </summary>
    private IEnumerator Fail()
    {
        ControlBlocker.SetActive (true);

        yield return new WaitForSeconds (1f);
        Sister1.SetActive (false);
        Sister2.SetActive (true);

        yield return new WaitForSeconds (2f);
        FailStage ();

        ControlBlocker.SetActive (false);
    }

    public void ClickBlanket()
    {
        Blanket.SetActive (false);
        OpenBlanket.SetActive (true);
    }

    public void ClickSwitch()
    {
        Switch.SetActive (false);
        // The CD only becomes clickable through the switch; ClickCD then clears with no further
        // checks.
        CD.SetActive (true);
    }

    public void ClickCD()
    {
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
