/*
 * Runs a stage made mostly of toggles: the cushion, book and door clicks each swap between two
 * sprites and can be flipped back. A box click only hides the box. ClickFake fails at once.
 * ClickDog1 hides the hero, swaps the dog and fails after 2 seconds with input blocked. ClickCD
 * hides the menu and hint panels before it clears.
 */
using UnityEngine;
using System.Collections;

public class Stage20Play : MonoBehaviour 
{
    private static int stage = 20;

    public GameObject ControlBlocker;
    public GameObject ClearPanel;
    public GameObject FailPanel;

    // Scene-specific
    public GameObject Cushion1;
    public GameObject Cushion2;

    public GameObject Book1;
    public GameObject Book2;

    public GameObject Box;
    public GameObject Door1;
    public GameObject Door2;
    public GameObject Door3;
    public GameObject Door4;

    public GameObject Dog1;
    public GameObject Dog2;
    public GameObject Hero;

    public GameObject MenuPanel;
    public GameObject HintPanel;

    public void ClickCushion1()
    {
        Cushion1.SetActive (false);
        Cushion2.SetActive (true);
    }

    public void ClickCushion2()
    {
        Cushion2.SetActive (false);
        Cushion1.SetActive (true);
    }

    public void ClickBook1()
    {
        Book1.SetActive (false);
        Book2.SetActive (true);
    }

    public void ClickBook2()
    {
        Book2.SetActive (false);
        Book1.SetActive (true);
    }

    public void ClickBox()
    {
        Box.SetActive (false);
    }

    public void ClickFake()
    {
        FailStage ();
    }

    public void ClickDoor1()
    {
        Door1.SetActive (false);
        Door2.SetActive (true);
    }

    public void ClickDoor2()
    {
        Door2.SetActive (false);
        Door1.SetActive (true);
    }

    public void ClickDoor3()
    {
        Door3.SetActive (false);
        Door4.SetActive (true);
    }

    public void ClickDoor4()
    {
        Door4.SetActive (false);
        Door3.SetActive (true);
    }

    public void ClickCD()
    {
        // The menu and hint panels are closed so they do not sit over the clear panel.
        MenuPanel.SetActive (false);
        HintPanel.SetActive (false);
        ClearStage ();
    }

    public void ClickDog1()
    {
        Hero.SetActive (false);

        Dog1.SetActive (false);
        Dog2.SetActive (true);

        StartCoroutine (CallDog2 ());
    }

    private IEnumerator CallDog2()
    {
        // Input stays blocked for the 2-second wait and is released after the fail panel opens.
        ControlBlocker.SetActive (true);
        yield return new WaitForSeconds (2f);

        FailStage ();
        ControlBlocker.SetActive (false);
    }

    public void ClearStage()
    {
        // Progress only rises: with a higher stage already saved, the value is left alone.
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
