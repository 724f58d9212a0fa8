/*
 * Runs one stage's scene. Update advances a timer, and about five seconds in it sends the sister
 * away to the toilet. Clicks on mom, the remote and the sister swap which GameObjects are active,
 * move sprites, and end in the clear or fail panel. The timer sister_d is shared: Update raises
 * it, and ClickMom, ClickSister and UseRemoteconR reset it to delay the departure. exist_sister
 * decides whether clicking mom only distracts her or clears the stage. Each timed sequence turns
 * ControlBlocker on at its start and off at its end.
 */
using UnityEngine;
using System.Collections;

public class Stage11Play : MonoBehaviour 
{
    private static int stage = 11;

    public GameObject ControlBlocker;
    public GameObject ClearPanel;
    public GameObject FailPanel;

    // Scene-specific
    public GameObject Sister1;
    public GameObject Sister2;
    public GameObject Door1;
    public GameObject Door2;
    public GameObject Mom1;
    public GameObject Mom2;
    public GameObject Mom3;
    public GameObject Mom4;

    public GameObject Pill;

    public GameObject CD;
    public GameObject Hero;

    public GameObject Remocon;
    public GameObject SlotRemocon;
    public GameObject GetRemcon;
    public GameObject TV1;
    public GameObject TV2;

    /// <summary>
    /// Seconds counted toward the sister leaving; a negative value pushes the departure later,
    /// since it must climb back to 5.
    /// </summary>
    private float sister_d = 0f;

    void Update()
    {
        sister_d += Time.deltaTime;

        // The window fires once, because the timer is then set to 10, which is outside the window
        // and keeps growing.
        if(sister_d >= 5f && sister_d <= 6f)
        {
            sister_d = 10f;
            StartCoroutine(SisterGoToilet());
        }
    }

    private IEnumerator SisterGoToilet()
    {
        ControlBlocker.SetActive (true);
        // Cleared at the start of the sequence, so a ClickMom during the three-second wait already
        // takes the clear branch.
        exist_sister = false;

        Sister1.SetActive (false);
        Sister2.SetActive (true);

        yield return new WaitForSeconds (3f);
        Door1.SetActive (false);
        Door2.SetActive (true);

        ControlBlocker.SetActive (false);
    }

    private bool exist_sister = true;

    public void ClickMom()
    {
        if(exist_sister)
        {
            // With the timer at -2, the sister leaves 7 seconds later, once the timer climbs back
            // to 5.
            sister_d = -2f;

            // The sister is shifted while mom is turned; ClickMomRoutine puts her back at x 144.2
            // after 1.5 seconds.
            Sister1.transform.localPosition = new Vector3 (-15.5f, -195.89f, 0f);

            Mom1.SetActive (false);
            Mom2.SetActive (true);

            StartCoroutine (ClickMomRoutine ());
        }
        else
        {
            StartCoroutine (ClearRoutine ());
        }
    }

    private IEnumerator ClickMomRoutine()
    {
        ControlBlocker.SetActive (true);

        yield return new WaitForSeconds (1.5f);

        Sister1.transform.localPosition = new Vector3 (144.2f, -195.89f, 0f);

        Mom1.SetActive (true);
        Mom2.SetActive (false);

        ControlBlocker.SetActive (false);
    }

    private IEnumerator ClearRoutine()
    {
        ControlBlocker.SetActive (true);

        Mom1.SetActive (false);
        Mom2.SetActive (true);

        yield return new WaitForSeconds (1f);

        Mom2.SetActive (false);
        Mom3.SetActive (true);

        // Only x is changed; the pill keeps its current y.
        Pill.transform.localPosition = new Vector3 (-268.5f, Pill.transform.localPosition.y, 0f);

        CD.SetActive (false);
        Hero.SetActive (true);

        yield return new WaitForSeconds (1f);

        ClearStage ();
        ControlBlocker.SetActive (false);
    }

    public void ClickRemoteCon()
    {
        Remocon.SetActive (false);

        SlotRemocon.SetActive (true);
        GetRemcon.SetActive (true);
    }

    public void UseRemotecon()
    {
        TV1.SetActive (false);
        TV2.SetActive (true);

        StartCoroutine (UseRemoteconR ());
    }

    private IEnumerator UseRemoteconR()
    {
        if(exist_sister)
        {
            // At -100 the departure is 105 seconds away, so the sister stays in place while the
            // fail sequence plays.
            sister_d = -100f;
        }

        ControlBlocker.SetActive (true);

        yield return new WaitForSeconds (2f);

        Mom1.SetActive (false);
        Mom2.SetActive (false);
        Mom4.SetActive (true);

        yield return new WaitForSeconds (1f);

        ControlBlocker.SetActive (false);
        FailStage ();
    }

    public void ClickSister()
    {
        // At -0.5 the sister leaves 5.5 seconds after this click.
        sister_d = -0.5f;
        StartCoroutine (ClickSisterR ());
    }

    private IEnumerator ClickSisterR()
    {
        ControlBlocker.SetActive (true);

        // iTween calls MoveSister every update with values from 144.2 to 180 over 0.25 s; the
        // waits match the tween time, so the return tween starts as the first ends.
        iTween.ValueTo(gameObject, iTween.Hash("onUpdate", "MoveSister", "time", .25f, "from", 144.2f, "to", 180f));
        yield return new WaitForSeconds (0.25f);
        iTween.ValueTo(gameObject, iTween.Hash("onUpdate", "MoveSister", "time", .25f, "to", 144.2f, "from", 180f));
        yield return new WaitForSeconds (0.25f);

        ControlBlocker.SetActive (false);
    }

    /// <summary>
    /// Only x follows the tween value; y is kept and z is forced to 0.
    /// </summary>
    public void MoveSister(float v)
    {
        Sister1.transform.localPosition = new Vector3(v, Sister1.transform.localPosition.y, 0f);
    }

    public void CloseControlBlock()
    {
        ControlBlocker.SetActive(false);
    }

    public void ClearStage()
    {
        // clear_stage keeps the highest stage cleared and is only ever raised: with 14 saved,
        // clearing this stage leaves 14.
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
