/*
 * Runs a jumping stage. Start begins an endless coroutine that flips Block1 and Block2 every
 * second, and blockstate records which one is showing. Each jump samples blockstate 0.5 s after
 * the click and reveals the CD if it is true. Picking up the helmet switches jumps from
 * StandardJump, which always ends in failure, to SpecialJump, which spawns a Hero4 copy and does
 * not fail. The line and helmet clicks tween the background's x between 293.92 and 540 through
 * MoveBack.
 */
using UnityEngine;
using System.Collections;

public class Stage14Play : MonoBehaviour 
{
    private static int stage = 14;

    public GameObject ControlBlocker;
    public GameObject ClearPanel;
    public GameObject FailPanel;

    // Scene-specific
    public GameObject Back;
    public GameObject Block1;
    public GameObject Block2;
    public GameObject CD;

    public GameObject Hero1;
    public GameObject Hero2;
    public GameObject Hero3;
    public GameObject Hero4;

    public GameObject Effect;
    public GameObject Line;

    public GameObject Helmet;
    public GameObject GetHelmet;

    private bool is_helmet = false;
    /// <summary>
    /// Starts false, so Block1 shows; after the first second it is true and Block2 shows.
    /// </summary>
    private bool blockstate = false;

    private void Start()
    {
        StartCoroutine (BlockChange ());
    }

    private IEnumerator BlockChange()
    {
        // The loop never ends on its own and runs for as long as this component runs coroutines.
        while(true)
        {
            yield return new WaitForSeconds(1f);

            blockstate = !blockstate;

            Block1.SetActive (!blockstate);
            Block2.SetActive (blockstate);
        }
    }

    public void ClickLine()
    {
        Line.SetActive (false);

        Hero1.SetActive (true);

        // Slides the background out to x 540 over one second; MoveBack receives each tween value.
        iTween.ValueTo(gameObject, iTween.Hash("onUpdate", "MoveBack", "time", 1f, "from", 293.92f, "to", 540f));
    }

    public void MoveBack(float v)
    {
        Back.transform.localPosition = new Vector3(v, Back.transform.localPosition.y, 0f);
    }

    public void ClickHelmet()
    {
        // Slides the background back to 293.92 in half the time.
        iTween.ValueTo(gameObject, iTween.Hash("onUpdate", "MoveBack", "time", 0.5f, "to", 293.92f, "from", 540f));

        Helmet.SetActive (false);
        GetHelmet.SetActive (true);

        is_helmet = true;
    }

    public void ClickJump()
    {
        if(is_helmet)
        {
            StartCoroutine (SpecialJump ());
        }
        else
        {
            StartCoroutine (StandardJump ());
        }
    }

    public void ClickCD()
    {
        CD.SetActive (false);
        ClearStage ();
    }

    private IEnumerator SpecialJump()
    {
        ControlBlocker.SetActive (true);

        // NGUITools.AddChild creates a copy of Hero4 under Hero4's parent, placed at Hero4's
        // position; each special jump adds another copy.
        GameObject Clone = NGUITools.AddChild(Hero4.transform.parent.gameObject, Hero4);
        Clone.transform.localPosition = Hero4.transform.localPosition;
        Clone.SetActive (true);

        Effect.SetActive (true);

        yield return new WaitForSeconds (0.5f);

        Effect.SetActive (false);

        // blockstate is read half a second after the click, not at the click itself.
        if(blockstate)
        {
            CD.SetActive (true);
        }

        yield return new WaitForSeconds (0.5f);

        ControlBlocker.SetActive (false);
    }

    private IEnumerator StandardJump()
    {
        ControlBlocker.SetActive (true);
        Effect.SetActive (true);
        Hero3.SetActive (true);

        yield return new WaitForSeconds (0.5f);

        Effect.SetActive (false);

        // The CD can appear here as well, but this routine still shows the fail panel 3 seconds
        // after the click.
        if(blockstate)
        {
            CD.SetActive (true);
        }

        Hero3.SetActive (false);
        Hero2.SetActive (true);

        yield return new WaitForSeconds (2.5f);

        ControlBlocker.SetActive (false);
        FailStage ();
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
