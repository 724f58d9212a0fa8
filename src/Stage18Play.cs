/*
 * Runs stage 18's puzzle. Each public Click or Use method is a tap handler that swaps which scene
 * objects are active. The timed sequences run as coroutines that raise ControlBlocker first and
 * drop it at the end, so no other tap lands mid-sequence. Every path ends in ClearStage or
 * FailStage, and only ClearStage records progress. A throw goes through UseItem, whose branch
 * depends on whether ClickWindow has already replaced Window with OpenWindow.
 */
using UnityEngine;
using System.Collections;

public class Stage18Play : MonoBehaviour 
{
    /// <summary>
    /// The stage number written to the shared clear_stage key. ClearStage compares against it, so
    /// clearing this stage never lowers a higher saved value.
    /// </summary>
    private static int stage = 18;

    /// <summary>
    /// Must be assigned before a throw, because both ThrowItem and BreakWindow call SwitchMap on
    /// it.
    /// </summary>
    public StageManager stageManager;

    /// <summary>
    /// Shown at the start of every timed sequence and hidden at its end. CloseControlBlock hides it
    /// directly.
    /// </summary>
    public GameObject ControlBlocker;
    public GameObject ClearPanel;
    public GameObject FailPanel;

    // Scene-specific
    public GameObject Dog1;
    public GameObject Dog2;
    public GameObject Dog3;

    public GameObject Hero1;
    public GameObject Hero2;
    public GameObject Hero3;

    public GameObject Box;
    public GameObject Fake;

    public GameObject Item;
    public GameObject SlotItem;
    public GameObject GetItem;

    public GameObject Window;
    public GameObject OpenWindow;
    public GameObject CrushWindow;

    public GameObject Mom;

    public GameObject PlayingItem;

    public GameObject Door1;
    public GameObject Door2;

    public GameObject Sister;

    /// <summary>
    /// Tapping the dog fails the stage after 1 second.
    /// </summary>
    public void ClickDog()
    {
        ControlBlocker.SetActive (true);

        Dog1.SetActive (false);

        Hero3.SetActive (true);

        StartCoroutine (ClickDogR ());
    }

    private IEnumerator ClickDogR()
    {
        yield return new WaitForSeconds (1f);

        ControlBlocker.SetActive (false);
        FailStage ();
    }

    public void ClickBox()
    {
        // Box turns into Fake, and tapping Fake then fails the stage, so the box takes two taps to
        // lose.
        Box.SetActive (false);
        Fake.SetActive (true);
    }

    public void ClickFake()
    {
        Fake.SetActive (false);
        FailStage ();
    }

    public void ClickItem()
    {
        // SlotItem and GetItem appear together as the scene item disappears. SlotItem is the
        // object whose drop leads to UseItem.
        Item.SetActive (false);

        SlotItem.SetActive (true);
        GetItem.SetActive (true);
    }

    /// <summary>
    /// The open window decides the result: throwing through it distracts the dog, throwing at a
    /// closed one breaks it and fails.
    /// </summary>
    public void UseItem()
    {
        // Only activeSelf is checked, so the result depends solely on whether ClickWindow ran
        // before the drop.
        if(OpenWindow.activeSelf)
        {
            StartCoroutine (ThrowItem ());
        }
        else
        {
            StartCoroutine (BreakWindow ());
        }
    }

    private IEnumerator ThrowItem()
    {
        // The whole throw takes 2.75 s: 0.75 s of wind-up, 1 s of flight and 1 s with Dog2, after
        // which input is allowed again.
        ControlBlocker.SetActive (true);

        Hero1.SetActive (true);

        yield return new WaitForSeconds (0.75f);

        Hero1.SetActive (false);
        Hero2.SetActive (true);

        PlayingItem.SetActive (true);

        // Called once before and once after the throw, returning the view to where it started.
        stageManager.SwitchMap();

        yield return new WaitForSeconds (1f);

        Hero2.SetActive (false);

        // Dog1 gives way to Dog2 and then Dog3, leaving the dog away with the item.
        Dog1.SetActive (false);
        Dog2.SetActive (true);

        yield return new WaitForSeconds (1f);

        stageManager.SwitchMap();

        Dog2.SetActive (false);
        Dog3.SetActive (true);

        ControlBlocker.SetActive (false);
    }

    private IEnumerator BreakWindow()
    {
        // The fail comes after 3.25 s of waits in total (0.75 + 1 + 0.5 + 1).
        ControlBlocker.SetActive (true);

        Hero1.SetActive (true);

        yield return new WaitForSeconds (0.75f);

        Hero1.SetActive (false);
        Hero2.SetActive (true);

        PlayingItem.SetActive (true);

        stageManager.SwitchMap();

        yield return new WaitForSeconds (1f);

        Window.SetActive (false);
        CrushWindow.SetActive (true);

        yield return new WaitForSeconds (0.5f);

        Mom.SetActive (true);

        yield return new WaitForSeconds (1f);

        // FailStage runs before the blocker drops, so the panel is already up when taps are
        // allowed again.
        FailStage ();
        ControlBlocker.SetActive (false);
    }

    /// <summary>
    /// Nothing here checks earlier state, so the tap alone clears the stage.
    /// </summary>
    public void ClickCD()
    {
        ClearStage ();
    }

    /// <summary>
    /// Swapping the closed window for the open one changes the branch that UseItem takes.
    /// </summary>
    public void ClickWindow()
    {
        Window.SetActive (false);
        OpenWindow.SetActive (true);
    }

    public void CloseControlBlock()
    {
        ControlBlocker.SetActive(false);
    }

    /// <summary>
    /// Opening the door always fails after 2 seconds.
    /// </summary>
    public void ClickDoor()
    {
        StartCoroutine (ClickDoorR ());
    }

    /// <summary>
    /// The door opens for one second, then closes as the sister appears, and the fail follows one
    /// second later.
    /// </summary>
    private IEnumerator ClickDoorR()
    {
        ControlBlocker.SetActive (true);

        Door1.SetActive (false);
        Door2.SetActive (true);

        yield return new WaitForSeconds (1f);

        Door2.SetActive (false);
        Door1.SetActive (true);

        Sister.SetActive (true);

        yield return new WaitForSeconds (1f);

        ControlBlocker.SetActive (false);
        FailStage ();
    }

    public void ClearStage()
    {
        // For example, a saved 20 stays 20, while a saved 17, or a missing key read as 0, becomes
        // 18.
        if (PlayerPrefs.GetInt("clear_stage", 0) < stage)
        {
            PlayerPrefs.SetInt("clear_stage", stage);
        }
        ClearPanel.SetActive(true);
    }

    /// <summary>
    /// Only shows the panel. No progress is saved, and the blocker is left in whatever state the
    /// caller set.
    /// </summary>
    public void FailStage()
    {
        FailPanel.SetActive(true);
    }
}
